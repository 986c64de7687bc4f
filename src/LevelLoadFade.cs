/*
 * Fades a solid-colour full-screen overlay in, loads a level, fades the overlay out again and then
 * destroys it. The static entry builds a 1x1 texture of the colour and a GUITexture object
 * carrying this component, then runs doFade as a coroutine on it. The coroutine first marks its
 * object to survive the level load, which keeps the fade running across the change of scene.
 */
using System.Collections;
using UnityEngine;

public class LevelLoadFade : MonoBehaviour
{
	public static void fadeAndLoadLevel(int _level, Color _color, float _fadeLength)
	{
		Texture2D whiteTexture = new Texture2D( 1, 1 );
		whiteTexture.SetPixel( 0, 0, _color );
		whiteTexture.Apply();

		GameObject GT = new GameObject("Fade");
		LevelLoadFade tmpScript = GT.AddComponent<LevelLoadFade>();
		GT.AddComponent("GUITexture");
		// GUITexture positions are in viewport units, so (0.5, 0.5) centres the overlay on the
		// screen.
		GT.transform.position = new Vector3( 0.5f, 0.5f, 0);
		GT.guiTexture.texture = whiteTexture;

		DontDestroyOnLoad(whiteTexture);

		tmpScript.StartCoroutine( tmpScript.doFade(_level, _fadeLength, true) );
	}

	void setAlphaVal(GUITexture _gt, float _alpha)
	{
		Color tmpColor = _gt.color;
		tmpColor.a = _alpha;
		_gt.color = tmpColor;
	}

	IEnumerator doFade(int _level, float _fadeLength, bool _destroyTexture)
	{
		DontDestroyOnLoad(gameObject);

		setAlphaVal(guiTexture, 0);

		float time = 0;
		while (time < _fadeLength)
		{
			time += Time.deltaTime;
			// Alpha eases from 0 to 1 with a cubic in-out curve over _fadeLength seconds.
			setAlphaVal( guiTexture, EZAnimation.cubicInOut(time, 0, 1, _fadeLength) );
			yield return null;
		}
		// Fixes the final value to exactly 1, since the last timed step rarely lands on it. The
		// frame yielded next shows the screen fully covered before the load.
		setAlphaVal(guiTexture, 1);
		yield return null;

		// With a _fadeLength of 0 both loops are skipped, so the level loads after two frames with
		// no visible fade.
		Application.LoadLevel(_level);

		time = 0;
		while (time < _fadeLength)
		{
			time += Time.deltaTime;
			// Start 1 and change -1 run the same curve in reverse, from opaque back to clear.
			setAlphaVal( guiTexture, EZAnimation.cubicInOut(time, 1, -1, _fadeLength) );
			yield return null;
		}
		setAlphaVal(guiTexture, 0);
		yield return null;

		Destroy(gameObject);
		if (_destroyTexture)
			Destroy(guiTexture.texture);
	}
}
