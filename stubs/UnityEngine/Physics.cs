// Stand-in for the Unity engine (UnityEngine), written for this project from what its scripts call:
// box colliders, rays against them, trigger messages and layers. Nothing here is Unity's own code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Behaviour
	{
		public bool isTrigger;
		static int count;
		internal readonly int id = ++count;
		internal virtual void Bounds(out Vector3 min, out Vector3 max) { min = max = transform.position; }
		internal bool Usable { get { return isEnabled && Live && go.activeInHierarchy; } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		// the box taken axis-aligned in world space
		internal override void Bounds(out Vector3 min, out Vector3 max)
		{
			min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
			max = -min;
			Transform t = transform;
			Vector3 position = t.position, scale = t.lossyScale;
			Quaternion rotation = t.rotation;
			// Rays here test this world-axis-aligned box around the rotated box, so a rotated box
			// is also hit in the empty corners of that box; Unity tests the rotated box itself.
			for (int i = 0; i < 8; i++)
			{
				Vector3 corner = center + Vector3.Scale(new Vector3((i & 1) == 0 ? -0.5f : 0.5f, (i & 2) == 0 ? -0.5f : 0.5f, (i & 4) == 0 ? -0.5f : 0.5f), size);
				Vector3 p = position + rotation * Vector3.Scale(scale, corner);
				min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
				max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
			}
		}

		internal override void CopyFrom(Component src)
		{
			BoxCollider b = (BoxCollider)src;
			center = b.center;
			size = b.size;
			isTrigger = b.isTrigger;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public struct LayerMask
	{
		internal static Dictionary<string, int> names = new Dictionary<string, int>();
		public int value;

		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }

		public static int NameToLayer(string layerName)
		{
			int layer;
			return names.TryGetValue(layerName, out layer) ? layer : -1;
		}
		// the host's part: the project's layer table
		public static void SetLayerName(int layer, string layerName) { names[layerName] = layer; }
	}

	public static class Physics
	{
		public const int IgnoreRaycastLayer = 1 << 2;
		public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
		internal static HashSet<long> overlaps = new HashSet<long>();

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			return Raycast(origin, direction, out hitInfo, distance, DefaultRaycastLayers);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			float best = distance;
			foreach (Collider c in Engine.colliders)
			{
				if (!c.Usable || (layerMask & (1 << c.gameObject.layer)) == 0)
					continue;
				Vector3 min, max;
				c.Bounds(out min, out max);
				float t;
				if (Slab(origin, d, min, max, out t) && t <= best)
				{
					best = t;
					hitInfo.collider = c;
					hitInfo.distance = t;
					hitInfo.point = origin + d * t;
				}
			}
			return hitInfo.collider != null;
		}

		static bool Slab(Vector3 o, Vector3 d, Vector3 min, Vector3 max, out float t)
		{
			// Because near starts at 0, a ray that starts inside a box hits it at distance 0;
			// Unity's Raycast does not detect a collider the ray starts inside.
			float near = 0, far = float.MaxValue;
			float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, mins = { min.x, min.y, min.z }, maxs = { max.x, max.y, max.z };
			t = 0;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(ds[i]) < 1e-8f)
				{
					if (os[i] < mins[i] || os[i] > maxs[i])
						return false;
					continue;
				}
				float t1 = (mins[i] - os[i]) / ds[i], t2 = (maxs[i] - os[i]) / ds[i];
				if (t1 > t2)
				{
					float s = t1;
					t1 = t2;
					t2 = s;
				}
				near = Math.Max(near, t1);
				far = Math.Min(far, t2);
				if (near > far)
					return false;
			}
			t = near;
			return true;
		}

		// each frame: colliders of different root objects that start to overlap, one of them a trigger
		internal static void Triggers()
		{
			List<Collider> live = Engine.colliders.FindAll(c => c.Usable);
			int n = live.Count;
			Vector3[] mins = new Vector3[n], maxs = new Vector3[n];
			Transform[] roots = new Transform[n];
			for (int i = 0; i < n; i++)
			{
				live[i].Bounds(out mins[i], out maxs[i]);
				roots[i] = live[i].transform.root;
			}
			HashSet<long> now = new HashSet<long>();
			List<KeyValuePair<Collider, Collider>> entered = new List<KeyValuePair<Collider, Collider>>();
			for (int i = 0; i < n; i++)
				for (int j = i + 1; j < n; j++)
				{
					// Unlike Unity, a pair needs no Rigidbody to get trigger messages here, and
					// only OnTriggerEnter is ever sent, never OnTriggerStay or OnTriggerExit.
					if (!(live[i].isTrigger || live[j].isTrigger) || roots[i] == roots[j])
						continue;
					if (mins[i].x > maxs[j].x || mins[j].x > maxs[i].x || mins[i].y > maxs[j].y || mins[j].y > maxs[i].y
						|| mins[i].z > maxs[j].z || mins[j].z > maxs[i].z)
						continue;
					long key = ((long)live[i].id << 32) | (uint)live[j].id;
					now.Add(key);
					if (!overlaps.Contains(key))
						entered.Add(new KeyValuePair<Collider, Collider>(live[i], live[j]));
				}
			overlaps = now;
			foreach (KeyValuePair<Collider, Collider> pair in entered)
			{
				Send(pair.Key, pair.Value);
				Send(pair.Value, pair.Key);
			}
		}

		// as in Unity, trigger messages reach disabled scripts too
		static void Send(Collider self, Collider other)
		{
			if (self.destroyed || other.destroyed)
				return;
			foreach (Component c in self.gameObject.components.ToArray())
			{
				MonoBehaviour m = c as MonoBehaviour;
				if (m != null && m.awoken && !m.destroyed)
					Engine.Call(m, "OnTriggerEnter", other);
			}
		}
	}
}
