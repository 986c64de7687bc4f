// Stand-in for the Unity engine (not Unity's code): the camera, collider, sound and texture
// components the game's scripts use. Nothing is drawn or heard: they keep their state.
namespace UnityEngine
{
	/// <summary>An orthographic camera looking along z, its height 2 * orthographicSize.</summary>
	public class Camera : Component
	{
		public float orthographicSize = 5;

		float halfWidth { get { return orthographicSize * Screen.width / Screen.height; } }

		public Vector3 WorldToViewportPoint(Vector3 _p)
		{
			Vector3 c = transform.position;
			return new Vector3((_p.x - c.x) / (2 * halfWidth) + 0.5f, (_p.y - c.y) / (2 * orthographicSize) + 0.5f, _p.z - c.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 _p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (_p.x - 0.5f) * 2 * halfWidth, c.y + (_p.y - 0.5f) * 2 * orthographicSize, c.z + _p.z);
		}
	}

	public class BoxCollider : Component
	{
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public class AudioClip : Object
	{
		public string name;
		public float length;		// seconds
	}

	/// <summary>Plays nothing aloud: a clip counts as playing for its length, or until stopped when it loops.</summary>
	public class AudioSource : Component
	{
		public float volume = 1;
		public AudioClip clip;
		public bool loop;
		double m_playedAt = -1;

		public bool isPlaying { get { return m_playedAt >= 0 && clip != null && (loop || Host.time < m_playedAt + clip.length); } }

		public void Play() { m_playedAt = Host.time; }
		public void Stop() { m_playedAt = -1; }
	}

	public class Texture2D : Object
	{
		public Texture2D(int _width, int _height) { }
		public void SetPixel(int _x, int _y, Color _color) { }
		public void Apply() { }
	}

	public class GUITexture : Component
	{
		public Texture2D texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
	}
}
