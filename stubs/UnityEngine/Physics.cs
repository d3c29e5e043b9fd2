// Stand-in for UnityEngine's physics (not the real engine): box colliders, ray against box, trigger contacts.
using System;
using System.Collections.Generic;
using System.Linq;
using Headless;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public virtual bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
		{
			hit = default;
			return false;
		}
	}

	/// <summary>An oriented box: center and size in the object's frame (scale is not applied).</summary>
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		(Vector3, Quaternion, Vector3, Vector3)? last;
		static readonly HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();

		Vector3 Half => new Vector3(Math.Abs(size.x), Math.Abs(size.y), Math.Abs(size.z)) * 0.5f;
		Vector3 World => transform.position + transform.rotation * center;
		Vector3[] Axes() { var q = transform.rotation; return new[] { q * Vector3.right, q * Vector3.up, q * Vector3.forward }; }

		/// <summary>The ray in the box's own frame against the slabs; from inside, of zero length or zero direction it hits nothing.</summary>
		public override bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
		{
			hit = default;
			if (!(maxDistance > 0) || ray.direction.sqrMagnitude == 0 || !enabled || !gameObject.activeInHierarchy)
				return false;
			var inv = Quaternion.Inverse(transform.rotation);
			Vector3 o = inv * (ray.origin - World), d = inv * ray.direction, h = Half;
			float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, hs = { h.x, h.y, h.z };
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			int face = 0;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(ds[i]) < 1e-9f)
				{
					if (Math.Abs(os[i]) > hs[i])
						return false;
					continue;
				}
				float t1 = (-hs[i] - os[i]) / ds[i], t2 = (hs[i] - os[i]) / ds[i];
				if (t1 > t2)
					(t1, t2) = (t2, t1);
				if (t1 > tmin) { tmin = t1; face = i; }
				tmax = Math.Min(tmax, t2);
			}
			if (tmin > tmax || tmin < 0 || tmin > maxDistance)
				return false;
			var n = Vector3.zero;
			if (face == 0) n.x = -Math.Sign(ds[0]); else if (face == 1) n.y = -Math.Sign(ds[1]); else n.z = -Math.Sign(ds[2]);
			hit = new RaycastHit { point = ray.GetPoint(tmin), distance = tmin, normal = transform.rotation * n, collider = this };
			return true;
		}

		/// <summary>Separating axes between two oriented boxes.</summary>
		static bool Overlap(BoxCollider a, BoxCollider b)
		{
			Vector3[] ax = a.Axes(), bx = b.Axes();
			Vector3 ha = a.Half, hb = b.Half, d = b.World - a.World;
			var axes = ax.Concat(bx).Concat(ax.SelectMany(u => bx.Select(v => Vector3.Cross(u, v)))).Where(v => v.sqrMagnitude > 1e-10f);
			foreach (var l in axes)
			{
				float ra = ha.x * Math.Abs(Vector3.Dot(ax[0], l)) + ha.y * Math.Abs(Vector3.Dot(ax[1], l)) + ha.z * Math.Abs(Vector3.Dot(ax[2], l));
				float rb = hb.x * Math.Abs(Vector3.Dot(bx[0], l)) + hb.y * Math.Abs(Vector3.Dot(bx[1], l)) + hb.z * Math.Abs(Vector3.Dot(bx[2], l));
				if (Math.Abs(Vector3.Dot(d, l)) > ra + rb)
					return false;
			}
			return true;
		}

		/// <summary>Whether the pose, center or size changed since the last step (a collider's first step only records them).</summary>
		bool Moved()
		{
			var now = (transform.position, transform.rotation, center, size);
			bool moved = last.HasValue && !last.Value.Equals(now);
			last = now;
			return moved;
		}

		/// <summary>One frame of trigger contacts: pairs where one side moved get OnTriggerEnter / OnTriggerExit on both objects.</summary>
		internal static void Step()
		{
			var live = Engine.all.Where(g => g.activeInHierarchy).SelectMany(g => g.comps.OfType<BoxCollider>()).Where(c => c.enabled).ToList();
			var set = new HashSet<BoxCollider>(live);
			touching.RemoveWhere(p => !set.Contains(p.Item1) || !set.Contains(p.Item2));
			var moved = live.Select(c => c.Moved()).ToArray();
			for (int i = 0; i < live.Count; i++)
				for (int j = i + 1; j < live.Count; j++)
				{
					BoxCollider a = live[i], b = live[j];
					if (!moved[i] && !moved[j] || a.gameObject == b.gameObject)
						continue;
					bool now = Overlap(a, b), was = touching.Contains((a, b));
					if (now == was)
						continue;
					var msg = now ? "OnTriggerEnter" : "OnTriggerExit";
					if (now) touching.Add((a, b)); else touching.Remove((a, b));
					Engine.Send(a.gameObject, msg, b, true, SendMessageOptions.DontRequireReceiver);
					Engine.Send(b.gameObject, msg, a, true, SendMessageOptions.DontRequireReceiver);
				}
		}

		internal static void Clear() => touching.Clear();
	}
}
