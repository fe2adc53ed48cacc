// Stand-in for Unity's math types (Vector2, Vector3, Quaternion, Mathf, Color, Random, LayerMask)
// as the game calls them; System.Numerics does the rotations.
using System;
using N = System.Numerics;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public float magnitude => MathF.Sqrt(x * x + y * y);
		public Vector2 normalized => magnitude > 1e-5f ? new Vector2(x / magnitude, y / magnitude) : default;
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => default;
		public static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 up => new Vector3(0, 1, 0);

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);

		/// <summary> A critically damped spring that reaches target in about smoothTime. </summary>
		public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime)
		{
			// Unity's SmoothDamp takes a maxSpeed and snaps to the target when a step would
			// overshoot it. This one has neither, so it can pass the target.
			float omega = 2f / Math.Max(0.0001f, smoothTime);
			float x = omega * Time.deltaTime;
			float decay = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
			Vector3 change = current - target;
			Vector3 temp = (currentVelocity + change * omega) * Time.deltaTime;
			currentVelocity = (currentVelocity - temp * omega) * decay;
			return target + (change + temp) * decay;
		}

		public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		Quaternion(N.Quaternion q)
		{
			x = q.X;
			y = q.Y;
			z = q.Z;
			w = q.W;
		}

		N.Quaternion Numerics => new N.Quaternion(x, y, z, w);
		const float Rad = MathF.PI / 180f;

		public static Quaternion identity => new Quaternion(N.Quaternion.Identity);

		/// <summary> Turns z degrees around z, then x around x, then y around y. </summary>
		public static Quaternion Euler(float x, float y, float z) => new Quaternion(N.Quaternion.CreateFromYawPitchRoll(y * Rad, x * Rad, z * Rad));

		public Vector3 eulerAngles
		{
			get
			{
				float pitch = MathF.Asin(Math.Clamp(2f * (w * x - y * z), -1f, 1f));
				float yaw = MathF.Atan2(2f * (w * y + x * z), 1f - 2f * (x * x + y * y));
				float roll = MathF.Atan2(2f * (w * z + x * y), 1f - 2f * (x * x + z * z));
				return new Vector3(Degrees(pitch), Degrees(yaw), Degrees(roll));
			}
		}

		static float Degrees(float radians) => (radians / Rad % 360f + 360f) % 360f;

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => new Quaternion(N.Quaternion.Slerp(a.Numerics, b.Numerics, Mathf.Clamp01(t)));

		/// <summary> Faces forward with no roll; a zero vector gives identity. </summary>
		public static Quaternion LookRotation(Vector3 forward) => Euler(-MathF.Atan2(forward.y, MathF.Sqrt(forward.x * forward.x + forward.z * forward.z)) / Rad, MathF.Atan2(forward.x, forward.z) / Rad, 0);

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.Numerics * b.Numerics);

		public static Vector3 operator *(Quaternion rotation, Vector3 point)
		{
			N.Vector3 turned = N.Vector3.Transform(new N.Vector3(point.x, point.y, point.z), rotation.Numerics);
			return new Vector3(turned.X, turned.Y, turned.Z);
		}
	}

	public static class Mathf
	{
		public static float Clamp01(float value) => Math.Clamp(value, 0f, 1f);

		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public override string ToString() => $"RGBA({r:0.00}, {g:0.00}, {b:0.00}, {a:0.00})";
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		/// <summary> maxExclusive is never returned. </summary>
		public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);

		/// <summary>
		/// NextDouble stays below 1, so maxInclusive itself is never returned here, while Unity's
		/// float Range can return it.
		/// </summary>
		public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);
	}

	public struct LayerMask
	{
		int value;

		public static implicit operator int(LayerMask mask) => mask.value;
		public static implicit operator LayerMask(int value) => new LayerMask { value = value };
	}
}
