// A plain stand-in for Unity's engine API: its vector, rotation and colour types, which hand
// their maths on to System.Numerics (Unity's conventions: Euler angles in degrees, z then x then y).
using N = System.Numerics;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static implicit operator N.Vector3 (Vector3 v) => new N.Vector3 (v.x, v.y, v.z);
		public static implicit operator Vector3 (N.Vector3 v) => new Vector3 (v.X, v.Y, v.Z);
		public static Vector3 operator + (Vector3 a, Vector3 b) => N.Vector3.Add (a, b);
		public static Vector3 operator - (Vector3 a, Vector3 b) => N.Vector3.Subtract (a, b);
		public static Vector3 operator * (Vector3 a, float d) => N.Vector3.Multiply (a, d);
	}

	public struct Quaternion
	{
		N.Quaternion q;
		const float Radians = (float)System.Math.PI / 180;

		Quaternion (N.Quaternion q) => this.q = q;

		public static Quaternion identity => new Quaternion (N.Quaternion.Identity);
		public static Quaternion Euler (float x, float y, float z) => new Quaternion (N.Quaternion.CreateFromYawPitchRoll (y * Radians, x * Radians, z * Radians));
		public static Quaternion AngleAxis (float angle, Vector3 axis) => new Quaternion (N.Quaternion.CreateFromAxisAngle (N.Vector3.Normalize (axis), angle * Radians));
		public static Quaternion Inverse (Quaternion r) => new Quaternion (N.Quaternion.Inverse (r.q));

		// The rotation whose forward (z) axis points along forward, with y as near world up as it can.
		public static Quaternion LookRotation (Vector3 forward)
		{
			N.Vector3 z = N.Vector3.Normalize (forward), x = N.Vector3.Normalize (N.Vector3.Cross (N.Vector3.UnitY, z)), y = N.Vector3.Cross (z, x);
			return new Quaternion (N.Quaternion.CreateFromRotationMatrix (new N.Matrix4x4 (x.X, x.Y, x.Z, 0, y.X, y.Y, y.Z, 0, z.X, z.Y, z.Z, 0, 0, 0, 0, 1)));
		}

		public static Quaternion operator * (Quaternion a, Quaternion b) => new Quaternion (a.q * b.q);
		public static Vector3 operator * (Quaternion r, Vector3 v) => N.Vector3.Transform (v, r.q);
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	// The screen and immediate-mode GUI that OnGUI draws on. There is no renderer: drawing shows nothing.
	public static class Screen
	{
		public static int width = 1280, height = 720;
	}

	public static class GUI
	{
		public static Color color;
		public static void DrawTexture (Rect position, Texture2D image) { }
	}
}
