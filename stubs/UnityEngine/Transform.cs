// Stand-in for the Unity engine (UnityEngine), written for this project from what its scripts call:
// the Transform hierarchy and the perspective Camera. Nothing here is Unity's own code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space { World, Self }

	public class Transform : Component
	{
		internal Vector3 lp;
		internal Quaternion lr = Quaternion.identity;
		internal Vector3 ls = Vector3.one;
		internal Transform p;
		internal List<Transform> kids = new List<Transform>();

		public Vector3 localPosition { get { return lp; } set { lp = value; } }
		public Quaternion localRotation { get { return lr; } set { lr = value; } }
		public Vector3 localScale { get { return ls; } set { ls = value; } }
		/// <summary>
		/// Per-axis products of local scales, with rotation ignored; Unity's lossyScale also
		/// accounts for how a rotated parent skews its child's scale.
		/// </summary>
		public Vector3 lossyScale { get { return p == null ? ls : Vector3.Scale(p.lossyScale, ls); } }

		public Vector3 position
		{
			get { return p == null ? lp : p.TransformPoint(lp); }
			set { lp = p == null ? value : p.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return p == null ? lr : p.rotation * lr; }
			set { lr = p == null ? value : Quaternion.Inverse(p.rotation) * value; }
		}
		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public Vector3 TransformPoint(Vector3 v) { return position + rotation * Vector3.Scale(lossyScale, v); }
		public Vector3 InverseTransformPoint(Vector3 v)
		{
			Vector3 d = Quaternion.Inverse(rotation) * (v - position), s = lossyScale;
			return new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
		}

		// setting the parent keeps the world pose
		public Transform parent
		{
			get { return p; }
			set
			{
				if (ReferenceEquals(p, value))
					return;
				Vector3 pos = position, scale = lossyScale;
				Quaternion rot = rotation;
				if (p != null)
					p.kids.Remove(this);
				p = value;
				if (p != null)
					p.kids.Add(this);
				position = pos;
				rotation = rot;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				ls = new Vector3(ps.x == 0 ? scale.x : scale.x / ps.x, ps.y == 0 ? scale.y : scale.y / ps.y, ps.z == 0 ? scale.z : scale.z / ps.z);
				Engine.Sync(go);
			}
		}
		public Transform root { get { return p == null ? this : p.root; } }

		public void Translate(Vector3 translation) { Translate(translation, Space.Self); }
		public void Translate(Vector3 translation, Space relativeTo)
		{
			position += relativeTo == Space.World ? translation : rotation * translation;
		}
		public void Rotate(Vector3 eulerAngles) { Rotate(eulerAngles, Space.Self); }
		public void Rotate(Vector3 eulerAngles, Space relativeTo) { Turn(Quaternion.Euler(eulerAngles), relativeTo); }
		public void Rotate(Vector3 axis, float angle) { Rotate(axis, angle, Space.Self); }
		public void Rotate(Vector3 axis, float angle, Space relativeTo) { Turn(Quaternion.AngleAxis(angle, axis), relativeTo); }
		void Turn(Quaternion q, Space relativeTo)
		{
			if (relativeTo == Space.Self)
				lr = lr * q;
			else
				rotation = q * rotation;
		}

		public Transform GetChild(int index) { return kids[index]; }
		public int GetChildCount() { return kids.Count; }
		public int childCount { get { return kids.Count; } }
		/// <summary>
		/// Only direct children whose name matches exactly; Unity's FindChild, like Find, also
		/// accepts a path such as "a/b".
		/// </summary>
		public Transform FindChild(string name) { return kids.Find(k => k.name == name); }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;

		// the first enabled camera tagged MainCamera
		public static Camera mainCamera
		{
			get
			{
				foreach (Behaviour b in Engine.behaviours)
				{
					Camera c = b as Camera;
					if (c != null && c.isEnabled && c.Live && c.go.activeInHierarchy && c.tag == "MainCamera")
						return c;
				}
				return null;
			}
		}

		float Tan { get { return (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }
		float Aspect { get { return (float)Screen.width / Screen.height; } }

		/// <summary>
		/// Maps onto the whole Screen; Unity maps onto the camera's own viewport rect.
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float h = v.z * Tan, w = h * Aspect;
			return new Vector3((v.x / w * 0.5f + 0.5f) * Screen.width, (v.y / h * 0.5f + 0.5f) * Screen.height, v.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float h = position.z * Tan, w = h * Aspect;
			Vector3 v = new Vector3((position.x / Screen.width - 0.5f) * 2f * w, (position.y / Screen.height - 0.5f) * 2f * h, position.z);
			return transform.position + transform.rotation * v;
		}

		internal override void CopyFrom(Component src) { fieldOfView = ((Camera)src).fieldOfView; }
	}
}
