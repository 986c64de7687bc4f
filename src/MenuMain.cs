/*
 * Runs the main menu. Its first Awake in a session covers the screen in black and reloads level 0
 * through LevelLoadFade for a smooth first appearance. That first instance skips its Start work;
 * the reloaded instance animates m_elements into place from the MENU_MAIN_ELEMS table and pulses
 * the play button highlight. Play fades to level 1, and Escape on Android quits.
 */
using UnityEngine;

public class MenuMain : MainScriptCommon
{
	public BoxCollider m_playBtnCollider;
	public SpriteRoot m_playHighlight;
	float m_nextHighAlpha;

	public GameObject[] m_elements;
	int m_nextToShow;

	/// <summary>
	/// Static, so it survives the reload and only the very first Awake takes the fade branch.
	/// </summary>
	static bool m_firstTime = true;
	bool m_isReloading;		// this instance did the intro fade and is about to be replaced
	void Awake()
	{
		if (m_firstTime)
		{
			// to have a smooth fade-in of the first screen
			m_firstTime = false;
			m_isReloading = true;
			Texture2D whiteTexture = new Texture2D(1, 1);
			whiteTexture.SetPixel(0, 0, Color.black);
			whiteTexture.Apply();
			GameObject GT = new GameObject("InstantFade");
			GT.AddComponent("GUITexture");
			GT.transform.position = new Vector3(0.5f, 0.5f, 0);
			// This object is never marked to survive a load, so it covers the screen only until
			// the reload replaces the scene.
			GT.guiTexture.texture = whiteTexture;

			LevelLoadFade.fadeAndLoadLevel(0, Color.black, 0.3f);
		}

		onAwakeCamResize();

		// NOTE: This just resizes the colider a little bit
		m_playBtnCollider.size = new Vector3(20, 14, 1);
	}

	void Update()
	{
		onUpdateCamResize();

		// check for back button stuff
		if (Constants.IS_ANDROID)
		{
			if (Input.GetKey(KeyCode.Escape))
				Application.Quit();
		}
	}

	void Start()
	{
		// The instance that started the reload does no menu animation, since its scene is about to
		// be replaced.
		if (m_isReloading)
			return;

		m_nextHighAlpha = 1;
		Invoke("animateHighlight", 4);

		Invoke("arrangeAllElements", 0.3f);
	}


	public void onClickedPlay()
	{
		LevelLoadFade.fadeAndLoadLevel(1, Color.black, 1.0f);
	}







	void arrangeAllElements()
	{
		float delayConst = 0.1f;
		for (int i=0 ; i<m_elements.Length ; ++i)
		{
			Vector3 curPos = m_elements[i].transform.position;
			Vector3 curRot = m_elements[i].transform.eulerAngles;

			Vector3 myConstPos = Constants.MENU_MAIN_ELEMS[i];
			Vector3 toPos = new Vector3( myConstPos.x, myConstPos.y, curPos.z);
			Vector3 toRot = new Vector3( 0, 0, myConstPos.z);

			AnimatePosition.Do(m_elements[i], EZAnimation.ANIM_MODE.FromTo, toPos, curPos, Constants.MENU_INTERP, Constants.MENU_ANIM_DURATION, i*delayConst, null, null);
			AnimateRotation.Do(m_elements[i], EZAnimation.ANIM_MODE.FromTo, toRot, curRot, Constants.MENU_INTERP, Constants.MENU_ANIM_DURATION, i*delayConst, null, null);

			Invoke("showNext", i*delayConst + 0.01f);
		}
	}

	void showNext()
	{
		m_elements[m_nextToShow++].GetComponent<SpriteRoot>().Hide(false);

		// After the last element appears, a PackedSprite under it is also unhidden but set fully
		// transparent.
		if (m_nextToShow == m_elements.Length)
		{
			PackedSprite last = m_elements[m_elements.Length-1].GetComponentInChildren<PackedSprite>();
			last.Hide(false);
			last.SetColor(new Color(1,1,1,0));
		}
	}

	void onHighAnimDone(EZAnimation anim)
	{
		// Alternates the target alpha between 1 and 0. After fading out the highlight waits 1.1 s;
		// after fading in it fades straight back out, giving a pulse with a pause while hidden.
		m_nextHighAlpha = 1 - m_nextHighAlpha;
		if (m_nextHighAlpha > 0)
			Invoke("animateHighlight", 1.1f);
		else animateHighlight();
	}
	void animateHighlight()
	{
		FadeSprite.Do(m_playHighlight, EZAnimation.ANIM_MODE.To, new Color(1,1,1,m_nextHighAlpha), EZAnimation.cubicInOut, 1.2f, 0, null, onHighAnimDone);

		// The parent grows to 1.05 while fading in and shrinks to 0.95 while fading out, over the
		// same 1.2 s as the fade.
		float val = m_nextHighAlpha>0? 1.05f : 0.95f;
		AnimateScale.Do(m_playHighlight.gameObject.transform.parent.gameObject, EZAnimation.ANIM_MODE.To, new Vector3(val,val,1), EZAnimation.cubicInOut, 1.2f, 0, null, null);
	}
}
