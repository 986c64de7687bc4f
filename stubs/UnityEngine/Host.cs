// Stand-in for the Unity engine (not Unity's code): the scene, the frame loop, Invoke and
// coroutines, level loading, and the few calls a host program and the tests make on them.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Host
	{
		class Invocation
		{
			public MonoBehaviour target;
			public string method;
			public double due;
			public float rate;
			public long order;
		}

		static List<GameObject> ms_scene = new List<GameObject>();
		static List<Component> ms_waitingForAwake = new List<Component>();
		static bool ms_isBuilding;
		static List<Invocation> ms_invokes = new List<Invocation>();
		static long ms_invokeOrder;
		static List<KeyValuePair<MonoBehaviour, IEnumerator>> ms_coroutines = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();
		static Dictionary<int, Action> ms_levelBuilders = new Dictionary<int, Action>();
		static int ms_levelToLoad = -1;
		static long ms_frame;

		internal static KeyCode? ms_heldKey, ms_heldLastFrame;

		/// <summary>Set by Application.Quit.</summary>
		public static bool quitRequested;

		internal static double time { get { return ms_frame * Time.deltaTime; } }

		/// <summary>The scene's objects, children included, in the order they joined it.</summary>
		public static List<GameObject> objects { get { return new List<GameObject>(ms_scene); } }

		public static void registerLevel(int _level, Action _builder) { ms_levelBuilders[_level] = _builder; }

		/// <summary>Loads a level now, as Application.LoadLevel does at the end of a frame.</summary>
		public static void loadLevel(int _level)
		{
			foreach (GameObject go in objects)
			{
				Transform root = go.transform;
				while (root.parent != null)
					root = root.parent;
				if (go.m_inScene && !root.gameObject.m_keptOnLoad)
					Object.Destroy(go);
			}

			ms_isBuilding = true;
			ms_levelBuilders[_level]();
			ms_isBuilding = false;
			List<Component> waiting = new List<Component>(ms_waitingForAwake);
			ms_waitingForAwake.Clear();
			foreach (Component c in waiting)
				if (c.gameObject.m_inScene && !c.m_destroyed)
					awake(c);
		}

		/// <summary>Takes an object and its children out of the scene, to be copied by Instantiate.</summary>
		public static void makePrefab(GameObject _go) { removeFromScene(_go, false); }

		public static void runSeconds(float _seconds)
		{
			long frames = (long)Math.Round(_seconds / Time.deltaTime);
			for (long i = 0; i < frames && !quitRequested; ++i)
				runFrame();
		}

		/// <summary>Holds the key down for one frame.</summary>
		public static void holdKey(KeyCode _key)
		{
			ms_heldKey = _key;
			runFrame();
			ms_heldKey = null;
		}

		static void runFrame()
		{
			++ms_frame;

			List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
			foreach (GameObject go in objects)
				behaviours.AddRange(go.GetComponents<MonoBehaviour>());
			foreach (MonoBehaviour mb in behaviours)
				if (!mb.m_destroyed && !mb.m_started)
				{
					mb.m_started = true;
					mb.callMethod("Start");
				}
			foreach (MonoBehaviour mb in behaviours)
				if (!mb.m_destroyed && mb.m_started)
					mb.callMethod("Update");

			runInvokes();

			// Each coroutine moves one step every frame, whatever it yields. Unity waits on
			// yielded instructions such as WaitForSeconds before it resumes, so a timed wait
			// inside a coroutine lasts a single frame here.
			foreach (KeyValuePair<MonoBehaviour, IEnumerator> co in ms_coroutines.ToArray())
				if (co.Key.m_destroyed || !co.Value.MoveNext())
					ms_coroutines.Remove(co);

			if (ms_levelToLoad >= 0)
			{
				int level = ms_levelToLoad;
				ms_levelToLoad = -1;
				loadLevel(level);
			}
			ms_heldLastFrame = ms_heldKey;
		}

		static void runInvokes()
		{
			List<Invocation> due = ms_invokes.FindAll(inv => inv.due <= time + 1e-6);
			due.Sort((a, b) => a.due != b.due ? a.due.CompareTo(b.due) : a.order.CompareTo(b.order));
			foreach (Invocation inv in due)
			{
				if (!ms_invokes.Contains(inv))
					continue;		// cancelled by an earlier call in this frame
				if (inv.rate < 0 || inv.target.m_destroyed)
					ms_invokes.Remove(inv);
				else
					inv.due += inv.rate;
				if (!inv.target.m_destroyed)
					inv.target.callMethod(inv.method);
			}
		}

		internal static void invoke(MonoBehaviour _target, string _method, float _delay, float _rate)
		{
			ms_invokes.Add(new Invocation { target = _target, method = _method, due = time + _delay, rate = _rate, order = ms_invokeOrder++ });
		}

		internal static void cancelInvoke(MonoBehaviour _target, string _method)
		{
			ms_invokes.RemoveAll(inv => inv.target == _target && (_method == null || inv.method == _method));
		}

		internal static void startCoroutine(MonoBehaviour _target, IEnumerator _routine)
		{
			if (_routine.MoveNext())
				ms_coroutines.Add(new KeyValuePair<MonoBehaviour, IEnumerator>(_target, _routine));
		}

		internal static void requestLevel(int _level) { ms_levelToLoad = _level; }

		internal static void addToScene(GameObject _go)
		{
			_go.m_inScene = true;
			ms_scene.Add(_go);
		}

		/// <summary>Destroying also ends the components; a prefab keeps them for its copies.</summary>
		internal static void removeFromScene(GameObject _go, bool _destroy)
		{
			_go.m_inScene = false;
			ms_scene.Remove(_go);
			if (_destroy)
				foreach (Component c in _go.m_components)
					c.m_destroyed = true;
			foreach (Transform child in _go.transform.m_children.ToArray())
				removeFromScene(child.gameObject, _destroy);
		}

		internal static void onComponentAdded(Component _c)
		{
			if (ms_isBuilding)
				ms_waitingForAwake.Add(_c);
			else if (_c.gameObject.m_inScene)
				awake(_c);
		}

		static void awake(Component _c)
		{
			MonoBehaviour mb = _c as MonoBehaviour;
			if (mb != null)
				mb.callMethod("Awake");
		}

		internal static GameObject instantiate(GameObject _original, Transform _parent)
		{
			GameObject go = new GameObject(_parent == null ? _original.name + "(Clone)" : _original.name, false);
			go.m_components.Add(_original.transform.copyFor(go));
			if (_parent != null)
			{
				Vector3 pos = go.transform.localPosition;
				Quaternion rot = go.transform.localRotation;
				go.transform.parent = _parent;
				go.transform.localPosition = pos;
				go.transform.localRotation = rot;
			}
			for (int i = 1; i < _original.m_components.Count; ++i)
				go.addComponent(_original.m_components[i].copyFor(go));
			foreach (Transform child in _original.transform.m_children)
				instantiate(child.gameObject, go.transform);
			return go;
		}
	}

	public static class Time
	{
		/// <summary>Every frame is this long: game time runs in fixed steps.</summary>
		public const float deltaTime = 0.02f;
	}

	public static class Screen
	{
		/// <summary>
		/// These are fixed, writable values here. In Unity, Screen.width and Screen.height are
		/// read-only and report the real window size.
		/// </summary>
		public static int width = 800;
		public static int height = 480;
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		public static bool GetKey(KeyCode _key) { return Host.ms_heldKey == _key; }
		public static bool GetKeyDown(KeyCode _key) { return Host.ms_heldKey == _key && Host.ms_heldLastFrame != _key; }
	}

	public static class Application
	{
		public static void LoadLevel(int _level) { Host.requestLevel(_level); }
		/// <summary>
		/// Only raises the flag, which stops runSeconds from running more frames; Unity closes a
		/// built player.
		/// </summary>
		public static void Quit() { Host.quitRequested = true; }
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Kept in memory for the life of the process only. Unity stores PlayerPrefs on disk, so
		/// they survive a restart of the game.
		/// </summary>
		static Dictionary<string, int> ms_ints = new Dictionary<string, int>();

		public static int GetInt(string _key, int _default)
		{
			int value;
			return ms_ints.TryGetValue(_key, out value) ? value : _default;
		}

		public static void SetInt(string _key, int _value) { ms_ints[_key] = _value; }
		public static void DeleteAll() { ms_ints.Clear(); }
	}

	public static class Resources
	{
		/// <summary>A clip for a file Resources/PATH.wav beside the game, or null.</summary>
		public static Object Load(string _path, Type _type)
		{
			string file = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", _path + ".wav");
			if (_type != typeof(AudioClip) || !System.IO.File.Exists(file))
				return null;
			byte[] wav = System.IO.File.ReadAllBytes(file);		// PCM: the byte rate at 28, the data after 44
			return new AudioClip { name = System.IO.Path.GetFileNameWithoutExtension(file), length = (wav.Length - 44) / (float)BitConverter.ToInt32(wav, 28) };
		}
	}
}
