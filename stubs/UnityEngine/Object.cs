// Stand-in for the Unity engine (UnityEngine), written for this project from what its scripts call:
// objects, game objects, components and their copy by Instantiate, as Unity does them. Nothing here is Unity's own code.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		internal string objName = "";

		public virtual string name { get { return objName; } set { objName = value; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static Object Instantiate(Object original) { return Clone(original, false, Vector3.zero, Quaternion.identity); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Clone(original, true, position, rotation);
		}
		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (obj)
				Engine.destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			go.transform.root.gameObject.keep = true;
		}

		static Object Clone(Object original, bool placed, Vector3 position, Quaternion rotation)
		{
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			Engine.building++;
			GameObject copy;
			try
			{
				copy = CopyTree(src, null, map);
				copy.name = src.name + "(Clone)";
				foreach (KeyValuePair<Object, Object> pair in map)
				{
					Component from = pair.Key as Component;
					if (from != null && !(from is Transform))
						CopyFields(from, (Component)pair.Value, map);
				}
				copy.transform.localPosition = placed ? position : src.transform.position;
				copy.transform.localRotation = placed ? rotation : src.transform.rotation;
			}
			finally
			{
				Engine.building--;
			}
			if (Engine.building == 0)
				Engine.Sync(copy);
			return original is GameObject ? copy : map[original];
		}

		static GameObject CopyTree(GameObject src, GameObject parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name);
			go.layer = src.layer;
			go.tag = src.tag;
			go.activeSelf = src.activeSelf;
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.lp = src.transform.lp;
			go.transform.lr = src.transform.lr;
			go.transform.ls = src.transform.ls;
			if (parent != null)
			{
				go.transform.p = parent.transform;
				parent.transform.kids.Add(go.transform);
			}
			foreach (Component c in src.components)
			{
				if (c is Transform)
					continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				go.Attach(n);
				map[c] = n;
			}
			foreach (Transform child in src.transform.kids)
				CopyTree(child.gameObject, go, map);
			return go;
		}

		// what Unity serializes: public instance fields (and those of [Serializable] classes and arrays);
		// the engine's own components copy their state themselves
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			Behaviour b = from as Behaviour;
			if (b != null)
				((Behaviour)to).isEnabled = b.isEnabled;
			if (!(from is MonoBehaviour))
			{
				to.CopyFrom(from);
				return;
			}
			CopyPublic(from, to, typeof(MonoBehaviour), map);
		}

		static void CopyPublic(object from, object to, Type stop, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != null && t != stop && t != typeof(object); t = t.BaseType)
			{
				// Only public fields are copied here. Unity also copies non-public fields marked
				// SerializeField, which a clone made here leaves at the values its constructor and
				// field initializers give.
				foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false))
						continue;
					f.SetValue(to, CopyValue(f.GetValue(from), map));
				}
			}
		}

		static object CopyValue(object v, Dictionary<Object, Object> map)
		{
			if (v == null)
				return null;
			Object uo = v as Object;
			if (uo != null)
			{
				Object mapped;
				return map.TryGetValue(uo, out mapped) ? mapped : uo;
			}
			Array arr = v as Array;
			if (arr != null)
			{
				Array n = Array.CreateInstance(arr.GetType().GetElementType(), arr.Length);
				for (int i = 0; i < arr.Length; i++)
					n.SetValue(CopyValue(arr.GetValue(i), map), i);
				return n;
			}
			Type vt = v.GetType();
			if (vt.IsValueType || v is string)
				return v;
			if (vt.IsDefined(typeof(SerializableAttribute), false))
			{
				object n = Activator.CreateInstance(vt, true);
				CopyPublic(v, n, null, map);
				return n;
			}
			return null;
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		readonly Transform t;
		public int layer;
		public string tag = "Untagged";
		internal bool activeSelf = true;
		internal bool asset, keep, known;

		public GameObject(string name)
		{
			objName = name;
			t = new Transform();
			Attach(t);
			Engine.objects.Add(this);
			known = Engine.building == 0;
		}

		public Transform transform { get { return t; } }
		public bool activeInHierarchy
		{
			get { return activeSelf && !destroyed && (t.p == null || t.p.gameObject.activeInHierarchy); }
		}
		public bool active
		{
			get { return activeInHierarchy; }
			set { SetActive(value); }
		}
		public void SetActive(bool value)
		{
			activeSelf = value;
			Engine.Sync(this);
		}
		public void SetActiveRecursively(bool value)
		{
			SetAll(this, value);
			Engine.Sync(this);
		}
		static void SetAll(GameObject go, bool value)
		{
			go.activeSelf = value;
			foreach (Transform child in go.t.kids)
				SetAll(child.gameObject, value);
		}

		internal void Attach(Component c)
		{
			c.go = this;
			components.Add(c);
			Engine.Register(c);
		}

		public T AddComponent<T>() where T : Component
		{
			T c = (T)Activator.CreateInstance(typeof(T), true);
			Attach(c);
			if (Engine.building == 0 && known && !asset && c is Behaviour)
				Engine.Wake((Behaviour)(Component)c);
			return c;
		}
		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components)
				if (c is T && !c.destroyed)
					return (T)c;
			return null;
		}
		public T[] GetComponents<T>() where T : Component
		{
			List<T> list = new List<T>();
			foreach (Component c in components)
				if (c is T && !c.destroyed)
					list.Add((T)c);
			return list.ToArray();
		}

		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }

		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws. Here an
		/// undefined tag and a tag that no active object carries both fall through to the null
		/// return.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in Engine.objects)
				if (go.tag == tag && !go.asset && go.activeInHierarchy)
					return go;
			return null;
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool found = false;
			if (activeInHierarchy)
				foreach (Component c in components.ToArray())
				{
					MonoBehaviour m = c as MonoBehaviour;
					if (m != null && !m.destroyed && Engine.Call(m, methodName, value))
						found = true;
				}
			if (!found && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver! (" + name + ")");
		}
	}

	public class Component : Object
	{
		internal GameObject go;

		public override string name { get { return go.name; } set { go.name = value; } }
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public string tag { get { return go.tag; } }
		public Animation animation { get { return go.animation; } }
		public AudioSource audio { get { return go.audio; } }
		public Renderer renderer { get { return go.renderer; } }
		public ParticleEmitter particleEmitter { get { return go.particleEmitter; } }

		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
		public T[] GetComponents<T>() where T : Component { return go.GetComponents<T>(); }
		public void SendMessage(string methodName) { go.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			go.SendMessage(methodName, value, options);
		}

		internal bool Live { get { return !destroyed && !go.asset; } }
		internal virtual void CopyFrom(Component src) { }
	}

	public class Behaviour : Component
	{
		internal bool isEnabled = true;
		internal bool enabledSent;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value)
					return;
				isEnabled = value;
				if (Engine.building == 0 && Live && go.known)
				{
					if (value)
						Engine.Wake(this);
					else
						Engine.Sleep(this);
				}
			}
		}

		internal virtual void OnEnabled() { }
		internal virtual void OnDisabled() { }
		internal virtual void Tick(float deltaTime) { }
	}
}
