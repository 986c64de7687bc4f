// Stand-in for the Unity engine (not Unity's code): the vector, rotation, colour and maths types
// that the game's scripts use, written for this project so that the scripts build and run here.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float _x, float _y) { x = _x; y = _y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float _x, float _y, float _z) { x = _x; y = _y; z = _z; }

		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

		public static Vector3 operator *(Vector3 _v, float _f) { return new Vector3(_v.x * _f, _v.y * _f, _v.z * _f); }
		public static Vector3 operator +(Vector3 _a, Vector3 _b) { return new Vector3(_a.x + _b.x, _a.y + _b.y, _a.z + _b.z); }
		public static Vector3 operator -(Vector3 _a, Vector3 _b) { return new Vector3(_a.x - _b.x, _a.y - _b.y, _a.z - _b.z); }

		public override string ToString() { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:0.0}, {1:0.0}, {2:0.0})", x, y, z); }
	}

	/// <summary>
	/// A unit quaternion; Euler angles are in degrees and applied z first, then x, then y, as in Unity.
	/// </summary>
	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float _x, float _y, float _z, float _w) { x = _x; y = _y; z = _z; w = _w; }

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		public static Quaternion AngleAxis(float _angle, Vector3 _axis)
		{
			float len = (float)Math.Sqrt(_axis.x * _axis.x + _axis.y * _axis.y + _axis.z * _axis.z);
			float half = _angle * Mathf.PI / 360.0f;
			float s = (float)Math.Sin(half) / len;
			return new Quaternion(_axis.x * s, _axis.y * s, _axis.z * s, (float)Math.Cos(half));
		}

		public static Quaternion Euler(Vector3 _e)
		{
			return AngleAxis(_e.y, new Vector3(0, 1, 0)) * AngleAxis(_e.x, new Vector3(1, 0, 0)) * AngleAxis(_e.z, new Vector3(0, 0, 1));
		}

		public static Quaternion Inverse(Quaternion _q) { return new Quaternion(-_q.x, -_q.y, -_q.z, _q.w); }

		public Vector3 eulerAngles
		{
			get
			{
				// rotation matrix entries of R = Ry * Rx * Rz
				float m12 = 2 * (y * z - w * x);
				float ex = (float)Math.Asin(Math.Max(-1.0, Math.Min(1.0, -m12)));
				float ey = (float)Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
				float ez = (float)Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
				return new Vector3(degrees(ex), degrees(ey), degrees(ez));
			}
		}

		static float degrees(float _rad)
		{
			// Rounded to four decimals before wrapping into 0 to 360, so 359.99999 becomes
			// 360.0000 and then 0. Unity reports the unrounded angle.
			float deg = (float)Math.Round(_rad * 180.0 / Math.PI, 4) % 360.0f;
			return deg < 0 ? deg + 360.0f : deg;
		}

		public static Quaternion operator *(Quaternion _a, Quaternion _b)
		{
			return new Quaternion(
				_a.w * _b.x + _a.x * _b.w + _a.y * _b.z - _a.z * _b.y,
				_a.w * _b.y - _a.x * _b.z + _a.y * _b.w + _a.z * _b.x,
				_a.w * _b.z + _a.x * _b.y - _a.y * _b.x + _a.z * _b.w,
				_a.w * _b.w - _a.x * _b.x - _a.y * _b.y - _a.z * _b.z);
		}

		public static Vector3 operator *(Quaternion _q, Vector3 _v)
		{
			Quaternion r = _q * new Quaternion(_v.x, _v.y, _v.z, 0) * Inverse(_q);
			return new Vector3(r.x, r.y, r.z);
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float _r, float _g, float _b, float _a) { r = _r; g = _g; b = _b; a = _a; }
		public static Color black { get { return new Color(0, 0, 0, 1); } }
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public static float Abs(float _f) { return Math.Abs(_f); }
		public static int Min(int _a, int _b) { return Math.Min(_a, _b); }
		public static int FloorToInt(float _f) { return (int)Math.Floor(_f); }
		public static float Cos(float _f) { return (float)Math.Cos(_f); }
		public static float Sin(float _f) { return (float)Math.Sin(_f); }

		public static float SmoothStep(float _from, float _to, float _t)
		{
			_t = Math.Max(0, Math.Min(1, _t));
			_t = _t * _t * (3 - 2 * _t);
			return _from + (_to - _from) * _t;
		}
	}

	public static class Random
	{
		static System.Random ms_rand = new System.Random();

		/// <summary>0 to 1, both ends included, as in Unity.</summary>
		public static float value { get { return ms_rand.Next(0, 1000001) / 1000000.0f; } }
	}
}
