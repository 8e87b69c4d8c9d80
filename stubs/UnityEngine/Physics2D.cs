// Stand-in for Unity's 2D physics (not Unity's code): bodies that move by their velocity, no
// gravity, drag or blocking; every collider acts as a trigger, boxes and circles scaled by their
// object's scale. Host.cs sends the trigger messages each fixed step.
using System;

namespace UnityEngine
{
	public enum ForceMode2D { Force, Impulse }

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;

		/// <summary>A mass of 1. Force adds the force over one fixed step of 0.02 s; Impulse adds it
		/// whole.</summary>
		public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
		{
			velocity += force * (mode == ForceMode2D.Force ? 0.02f : 1f);
		}
	}

	public class Collider2D : Behaviour
	{
		/// <summary>Half the scaled width and height of a box; a circle's are its scaled radius.</summary>
		internal virtual Vector2 Extent() { return Vector2.zero; }

		internal static bool Overlap(Collider2D a, Collider2D b)
		{
			if (a is CircleCollider2D && b is CircleCollider2D)
			{
				float r = a.Extent().x + b.Extent().x;
				return ((Vector2)a.transform.position - (Vector2)b.transform.position).sqrMagnitude < r * r;
			}
			if (a is CircleCollider2D)
				return Overlap(b, a);
			Vector2 centre = a.transform.position, half = a.Extent(), other = b.transform.position, size = b.Extent();
			if (b is BoxCollider2D)
				return Math.Abs(centre.x - other.x) < half.x + size.x && Math.Abs(centre.y - other.y) < half.y + size.y;
			var nearest = new Vector2(Mathf.Clamp(other.x, centre.x - half.x, centre.x + half.x), Mathf.Clamp(other.y, centre.y - half.y, centre.y + half.y));
			return (nearest - other).sqrMagnitude < size.x * size.x;
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);

		internal override Vector2 Extent()
		{
			var s = transform.lossyScale;
			return new Vector2(Math.Abs(size.x * s.x) / 2, Math.Abs(size.y * s.y) / 2);
		}
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;

		internal override Vector2 Extent()
		{
			var s = transform.lossyScale;
			float r = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
			return new Vector2(r, r);
		}
	}
}
