// Small working replacement for the EZ GUI animations the game's scripts call, written for this
// project from those calls (not the plug-in's code). Tweens run on game time, side by side.
using System;
using System.Collections.Generic;
using UnityEngine;

public class EZAnimation
{
	public enum ANIM_MODE { To, FromTo }
	public delegate void CompletionDelegate(EZAnimation anim);
	public delegate float Interpolator(float time, float start, float delta, float duration);

	public static float linear(float _time, float _start, float _delta, float _duration)
	{
		return _start + _delta * _time / _duration;
	}

	public static float cubicInOut(float _time, float _start, float _delta, float _duration)
	{
		_time /= _duration / 2;
		if (_time < 1)
			return _start + _delta / 2 * _time * _time * _time;
		_time -= 2;
		return _start + _delta / 2 * (_time * _time * _time + 2);
	}

	Component m_target;
	Func<float[]> m_get;
	Action<float[]> m_set;
	float[] m_from, m_to;
	Interpolator m_interp;
	float m_duration, m_delay, m_elapsed;
	CompletionDelegate m_done;

	/// <summary>
	/// Starts a tween of one value of the target after _delay; a null _from (mode To) takes the
	/// value the target has when the tween starts.
	/// </summary>
	protected static void run(Component _target, Func<float[]> _get, Action<float[]> _set, float[] _from, float[] _to,
							  Interpolator _interp, float _duration, float _delay, CompletionDelegate _done)
	{
		EZAnimator.add(new EZAnimation { m_target = _target, m_get = _get, m_set = _set, m_from = _from, m_to = _to,
										 m_interp = _interp, m_duration = _duration, m_delay = _delay, m_done = _done });
	}

	/// <summary>What the tween animates: the object for a transform tween, else the sprite or text.</summary>
	public object GetSubject() { return m_target is Transform ? (object)m_target.gameObject : m_target; }

	/// <summary>Applies this frame's value; false once the tween has ended or its object is gone.</summary>
	internal bool step(float _dt)
	{
		if (m_target.m_destroyed)
			return false;
		m_elapsed += _dt;
		if (m_elapsed < m_delay)
			return true;
		if (m_from == null)
			m_from = m_get();
		float t = Math.Min(m_elapsed - m_delay, m_duration);
		float[] value = new float[m_to.Length];
		for (int i = 0; i < value.Length; ++i)
			value[i] = m_interp(t, m_from[i], m_to[i] - m_from[i], m_duration);
		m_set(value);
		if (t < m_duration)
			return true;
		if (m_done != null)
			m_done(this);
		return false;
	}

	/// <summary>A tween of one vector of the object's transform; a null _from (mode To) starts from its value then.</summary>
	protected static void run(GameObject _go, Func<Transform, Vector3> _get, Action<Transform, Vector3> _set, Vector3? _from, Vector3 _to,
							  Interpolator _interp, float _duration, float _delay, CompletionDelegate _done)
	{
		Transform t = _go.transform;
		run(t, () => values(_get(t)), v => _set(t, vector(v)), _from.HasValue ? values(_from.Value) : null, values(_to), _interp, _duration, _delay, _done);
	}

	protected static float[] values(Vector3 _v) { return new float[] { _v.x, _v.y, _v.z }; }
	protected static Vector3 vector(float[] _v) { return new Vector3(_v[0], _v[1], _v[2]); }
	protected static float[] values(Color _c) { return new float[] { _c.r, _c.g, _c.b, _c.a }; }
	protected static Color color(float[] _v) { return new Color(_v[0], _v[1], _v[2], _v[3]); }
}

/// <summary>Steps every running tween once a frame.</summary>
class EZAnimator : MonoBehaviour
{
	static EZAnimator ms_instance;
	List<EZAnimation> m_anims = new List<EZAnimation>();

	internal static void add(EZAnimation _anim)
	{
		if (ms_instance == null)
		{
			GameObject go = new GameObject("EZAnimator");
			DontDestroyOnLoad(go);
			ms_instance = go.AddComponent<EZAnimator>();
		}
		ms_instance.m_anims.Add(_anim);
	}

	void Update()
	{
		foreach (EZAnimation anim in m_anims.ToArray())
			if (!anim.step(Time.deltaTime))
				m_anims.Remove(anim);
	}
}

/// <summary>Moves localPosition.</summary>
public class AnimatePosition : EZAnimation
{
	public static void Do(GameObject _go, ANIM_MODE _mode, Vector3 _to, Interpolator _interp, float _duration, float _delay, CompletionDelegate _start, CompletionDelegate _done)
	{
		run(_go, t => t.localPosition, (t, v) => t.localPosition = v, null, _to, _interp, _duration, _delay, _done);
	}
	public static void Do(GameObject _go, ANIM_MODE _mode, Vector3 _from, Vector3 _to, Interpolator _interp, float _duration, float _delay, CompletionDelegate _start, CompletionDelegate _done)
	{
		run(_go, t => t.localPosition, (t, v) => t.localPosition = v, _from, _to, _interp, _duration, _delay, _done);
	}
}

/// <summary>Turns the local Euler angles.</summary>
public class AnimateRotation : EZAnimation
{
	public static void Do(GameObject _go, ANIM_MODE _mode, Vector3 _to, Interpolator _interp, float _duration, float _delay, CompletionDelegate _start, CompletionDelegate _done)
	{
		run(_go, t => t.localRotation.eulerAngles, (t, v) => t.localRotation = Quaternion.Euler(v), null, _to, _interp, _duration, _delay, _done);
	}
	public static void Do(GameObject _go, ANIM_MODE _mode, Vector3 _from, Vector3 _to, Interpolator _interp, float _duration, float _delay, CompletionDelegate _start, CompletionDelegate _done)
	{
		run(_go, t => t.localRotation.eulerAngles, (t, v) => t.localRotation = Quaternion.Euler(v), _from, _to, _interp, _duration, _delay, _done);
	}
}

/// <summary>Scales localScale.</summary>
public class AnimateScale : EZAnimation
{
	public static void Do(GameObject _go, ANIM_MODE _mode, Vector3 _to, Interpolator _interp, float _duration, float _delay, CompletionDelegate _start, CompletionDelegate _done)
	{
		run(_go, t => t.localScale, (t, v) => t.localScale = v, null, _to, _interp, _duration, _delay, _done);
	}
	public static void Do(GameObject _go, ANIM_MODE _mode, Vector3 _from, Vector3 _to, Interpolator _interp, float _duration, float _delay, CompletionDelegate _start, CompletionDelegate _done)
	{
		run(_go, t => t.localScale, (t, v) => t.localScale = v, _from, _to, _interp, _duration, _delay, _done);
	}
}

/// <summary>Fades a sprite's colour.</summary>
public class FadeSprite : EZAnimation
{
	public static void Do(SpriteRoot _sprite, ANIM_MODE _mode, Color _to, Interpolator _interp, float _duration, float _delay, CompletionDelegate _start, CompletionDelegate _done)
	{
		run(_sprite, () => values(_sprite.color), v => _sprite.SetColor(color(v)), null, values(_to), _interp, _duration, _delay, _done);
	}
}

/// <summary>Fades a text's colour.</summary>
public class FadeText : EZAnimation
{
	public static void Do(SpriteText _text, ANIM_MODE _mode, Color _to, Interpolator _interp, float _duration, float _delay, CompletionDelegate _start, CompletionDelegate _done)
	{
		run(_text, () => values(_text.color), v => _text.color = color(v), null, values(_to), _interp, _duration, _delay, _done);
	}
}
