// Small working replacement for the SpriteManager 2 members the game's scripts call, written for
// this project from those calls (not the plug-in's code). Sprites keep their state; nothing is drawn.
using UnityEngine;

public class SpriteManager : MonoBehaviour
{
	/// <summary>Copies the prefab at the given place and returns the copy's sprite.</summary>
	public SpriteRoot CreateSprite(GameObject _prefab, Vector3 _pos, Quaternion _rot)
	{
		return ((GameObject)Instantiate(_prefab, _pos, _rot)).GetComponent<SpriteRoot>();
	}
}

public class SpriteRoot : MonoBehaviour
{
	public float width, height;
	public Color color = new Color(1, 1, 1, 1);
	bool m_hidden;

	public void Hide(bool _hide) { m_hidden = _hide; }
	public bool IsHidden() { return m_hidden; }
	public void SetColor(Color _color) { color = _color; }
	public void Delete() { Destroy(gameObject); }
}

public class PackedSprite : SpriteRoot
{
	public int drawLayer;
	/// <summary>The frame of animation 0 that is shown, or -1 for the static frame.</summary>
	public int frame = -1;

	public void SetDrawLayer(int _layer) { drawLayer = _layer; }
	public void PlayAnim(int _anim, int _frame) { frame = _frame; }
	public void RevertToStatic() { frame = -1; }
}

public class SpriteText : MonoBehaviour
{
	public string Text = "";
	public Color color = new Color(1, 1, 1, 1);
}
