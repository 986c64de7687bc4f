// Stand-in for the Unity engine (not Unity's code): objects, components, behaviours and
// transforms of one scene, with the calls the game's scripts make on them. Host runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		/// <summary>
		/// Objects and components leave the scene at once here. Unity destroys them only after the
		/// current Update loop, before rendering.
		/// </summary>
		public static void Destroy(Object _obj)
		{
			GameObject go = _obj as GameObject;
			if (go != null)
			{
				if (go.transform.parent != null)
					go.transform.parent.m_children.Remove(go.transform);
				Host.removeFromScene(go, true);
			}
			else if (_obj is Component && !(_obj is Transform))
			{
				Component c = (Component)_obj;
				c.gameObject.m_components.Remove(c);
				c.m_destroyed = true;
			}
		}

		public static void DontDestroyOnLoad(Object _obj)
		{
			GameObject go = _obj as GameObject;
			if (go != null)
				go.m_keptOnLoad = true;
		}

		public static Object Instantiate(Object _original)
		{
			return Host.instantiate((GameObject)_original, null);
		}

		public static Object Instantiate(Object _original, Vector3 _pos, Quaternion _rot)
		{
			GameObject go = Host.instantiate((GameObject)_original, null);
			go.transform.position = _pos;
			go.transform.rotation = _rot;
			return go;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		internal bool m_destroyed;

		public Transform transform { get { return gameObject.transform; } }
		public GUITexture guiTexture { get { return gameObject.guiTexture; } }
		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }

		/// <summary>A copy of this component for the copied object: field values are copied as they are.</summary>
		internal virtual Component copyFor(GameObject _go)
		{
			// Fields are copied shallowly, so a reference to another object or component of the
			// original hierarchy still points at the original. Unity's Instantiate redirects such
			// references to the new copies.
			Component c = (Component)MemberwiseClone();
			c.gameObject = _go;
			c.m_destroyed = false;
			return c;
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool m_started;

		internal override Component copyFor(GameObject _go)
		{
			MonoBehaviour mb = (MonoBehaviour)base.copyFor(_go);
			mb.m_started = false;
			return mb;
		}

		public void Invoke(string _method, float _delay) { Host.invoke(this, _method, _delay, -1); }
		public void InvokeRepeating(string _method, float _delay, float _rate) { Host.invoke(this, _method, _delay, _rate); }
		public void CancelInvoke(string _method) { Host.cancelInvoke(this, _method); }
		public void CancelInvoke() { Host.cancelInvoke(this, null); }
		public void StartCoroutine(IEnumerator _routine) { Host.startCoroutine(this, _routine); }

		/// <summary>Calls the parameterless method of that name, private ones included; false when there is none.</summary>
		internal bool callMethod(string _name)
		{
			for (Type t = GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(_name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (m != null)
				{
					try { m.Invoke(this, null); }
					catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
					return true;
				}
			}
			return false;
		}
	}

	public class GameObject : Object
	{
		public string name;
		internal List<Component> m_components = new List<Component>();
		internal bool m_keptOnLoad;
		internal bool m_inScene;

		public GameObject(string _name) : this(_name, true) { }

		internal GameObject(string _name, bool _withTransform)
		{
			name = _name;
			if (_withTransform)
				m_components.Add(new Transform { gameObject = this });
			Host.addToScene(this);
		}

		public Transform transform { get { return (Transform)m_components[0]; } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			addComponent(c);
			return c;
		}

		/// <summary>Only "GUITexture" is asked for by name.</summary>
		public Component AddComponent(string _className)
		{
			Component c = (Component)Activator.CreateInstance(typeof(GameObject).Assembly.GetType("UnityEngine." + _className));
			addComponent(c);
			return c;
		}

		internal void addComponent(Component _c)
		{
			_c.gameObject = this;
			m_components.Add(_c);
			Host.onComponentAdded(_c);
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in m_components)
				if (c is T)
					return c as T;
			return null;
		}

		public T[] GetComponents<T>() where T : class
		{
			List<T> found = new List<T>();
			foreach (Component c in m_components)
				if (c is T)
					found.Add(c as T);
			return found.ToArray();
		}

		/// <summary>This object first, then its children, depth first.</summary>
		public T GetComponentInChildren<T>() where T : class
		{
			T found = GetComponent<T>();
			foreach (Transform child in transform.m_children)
				if (found == null)
					found = child.gameObject.GetComponentInChildren<T>();
			return found;
		}
	}

	public class Transform : Component
	{
		Vector3 m_localPosition;
		Quaternion m_localRotation = Quaternion.identity;
		Vector3 m_localScale = new Vector3(1, 1, 1);
		Transform m_parent;
		internal List<Transform> m_children = new List<Transform>();

		internal override Component copyFor(GameObject _go)
		{
			Transform t = (Transform)base.copyFor(_go);
			t.m_parent = null;
			t.m_children = new List<Transform>();
			return t;
		}

		public Vector3 localPosition { get { return m_localPosition; } set { m_localPosition = value; } }
		public Quaternion localRotation { get { return m_localRotation; } set { m_localRotation = value; } }
		public Vector3 localScale { get { return m_localScale; } set { m_localScale = value; } }

		public Vector3 position
		{
			get { return m_parent == null ? m_localPosition : m_parent.TransformPoint(m_localPosition); }
			set { m_localPosition = m_parent == null ? value : m_parent.inverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation; }
			set { m_localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		/// <summary>Setting the parent keeps the world position and rotation.</summary>
		public Transform parent
		{
			get { return m_parent; }
			set
			{
				Vector3 pos = position;
				Quaternion rot = rotation;
				if (m_parent != null)
					m_parent.m_children.Remove(this);
				m_parent = value;
				if (m_parent != null)
					m_parent.m_children.Add(this);
				position = pos;
				rotation = rot;
			}
		}

		public void Translate(Vector3 _by) { position = position + rotation * _by; }
		public void Rotate(float _x, float _y, float _z) { m_localRotation = m_localRotation * Quaternion.Euler(new Vector3(_x, _y, _z)); }

		public Vector3 TransformPoint(Vector3 _local)
		{
			Vector3 scaled = new Vector3(_local.x * m_localScale.x, _local.y * m_localScale.y, _local.z * m_localScale.z);
			Vector3 p = m_localRotation * scaled + m_localPosition;
			return m_parent == null ? p : m_parent.TransformPoint(p);
		}

		Vector3 inverseTransformPoint(Vector3 _world)
		{
			Vector3 p = m_parent == null ? _world : m_parent.inverseTransformPoint(_world);
			p = Quaternion.Inverse(m_localRotation) * (p - m_localPosition);
			return new Vector3(p.x / m_localScale.x, p.y / m_localScale.y, p.z / m_localScale.z);
		}
	}
}
