// Stand-in for the Unity engine (UnityEngine): the small part that faces the host program. It steps frames in
// Unity's order, runs the scene builders that the host registers (in place of scene files), marks prefab
// templates, and resets everything between tests. Written for this project; nothing here is Unity's own code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 1f / 30f;
		internal static int frame;
		public static bool quit;

		internal static int building;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Behaviour> behaviours = new List<Behaviour>();
		internal static List<Collider> colliders = new List<Collider>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		static List<Invocation> invokes = new List<Invocation>();
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static string pendingScene;
		static AsyncOperation pendingOp;
		static Dictionary<Type, Dictionary<string, MethodInfo>> methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();

		class Invocation
		{
			public MonoBehaviour owner;
			public string name;
			public float at, rate;
			public bool cancelled;
		}

		// the host's part: scenes, prefabs, frames
		public static void AddScene(string name, Action builder) { scenes[name] = builder; }

		public static void LoadScene(string name)
		{
			for (int i = 0; i < objects.Count; i++)
			{
				GameObject go = objects[i];
				if (!go.destroyed && !go.asset && go.transform.parent == null && !go.keep)
					DestroyNow(go);
			}
			objects.RemoveAll(o => o.destroyed);
			Build(scenes[name]);
		}

		public static void Build(Action builder)
		{
			building++;
			try
			{
				builder();
			}
			finally
			{
				building--;
			}
			if (building == 0)
				foreach (GameObject go in objects.ToArray())
					if (go.transform.parent == null)
						Sync(go);
		}

		// the live objects of the scene, oldest first
		public static List<GameObject> Live()
		{
			return objects.FindAll(o => !o.destroyed && !o.asset);
		}

		// a prefab template: an asset that is never updated, found, hit or unloaded
		public static GameObject Prefab(GameObject go)
		{
			go.asset = true;
			go.known = false;
			foreach (Transform child in go.transform.kids)
				Prefab(child.gameObject);
			return go;
		}

		public static void Reset(string prefsPath)
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.parent == null && !go.asset)
					DestroyNow(go);
			objects.Clear();
			behaviours.Clear();
			colliders.Clear();
			coroutines.Clear();
			invokes.Clear();
			destroyQueue.Clear();
			scenes.Clear();
			Physics.overlaps.Clear();
			pendingScene = null;
			quit = false;
			frame = 0;
			building = 0;
			Time.time = 0;
			Time.realtimeSinceStartup = 0;
			Time.timeScale = 1;
			Time.deltaTime = 0;
			// Random is reseeded to 1 on every reset, so runs repeat exactly, whereas Unity seeds
			// it differently at each start.
			Random.InitState(1);
			Input.Release();
			PlayerPrefs.Open(prefsPath);
			LayerMask.names.Clear();
		}

		public static void Step()
		{
			frame++;
			// Real time advances by the fixed frame step, not by the wall clock as in Unity.
			Time.realtimeSinceStartup += FrameTime;
			// Every frame lasts a fixed 1/30 s scaled by timeScale, whereas in Unity deltaTime
			// follows the measured frame time.
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;

			if (pendingScene != null)
			{
				string scene = pendingScene;
				AsyncOperation op = pendingOp;
				pendingScene = null;
				LoadScene(scene);
				// The pending scene is built whole at the start of the next frame and isDone is
				// set at once; in Unity an async load can span several frames.
				op.isDone = true;
			}

			Behaviour[] list = behaviours.ToArray();
			foreach (Behaviour b in list)
			{
				MonoBehaviour m = b as MonoBehaviour;
				if (m != null && !m.started && m.enabledSent && m.Live)
				{
					m.started = true;
					object result;
					Call(m, "Start", null, out result);
					if (result is IEnumerator)
						StartCoroutine(m, (IEnumerator)result, "Start");
				}
			}
			// FixedUpdate runs exactly once per frame here, before Update, whereas Unity runs it
			// zero or more times per frame at its fixed timestep.
			Each(list, "FixedUpdate");
			Physics.Triggers();
			Each(list, "Update");
			RunCoroutines();
			RunInvokes();
			foreach (Behaviour b in list)
				if (b.enabledSent && b.Live && !(b is MonoBehaviour))
					b.Tick(Time.deltaTime);
			Each(list, "LateUpdate");

			List<KeyValuePair<Object, float>> due = destroyQueue.FindAll(d => d.Value <= Time.time);
			destroyQueue.RemoveAll(d => d.Value <= Time.time);
			foreach (KeyValuePair<Object, float> d in due)
				DestroyNow(d.Key);
			if (frame % 30 == 0)
			{
				objects.RemoveAll(o => o.destroyed);
				behaviours.RemoveAll(b => b.destroyed);
				colliders.RemoveAll(c => c.destroyed);
			}
		}

		static void Each(Behaviour[] list, string message)
		{
			foreach (Behaviour b in list)
			{
				MonoBehaviour m = b as MonoBehaviour;
				if (m != null && m.started && m.enabledSent && m.Live)
					Call(m, message, null);
			}
		}

		// activation: Awake when first active, OnEnable / OnDisable as the object and the behaviour turn on and off
		internal static void Register(Component c)
		{
			if (c is Behaviour)
				behaviours.Add((Behaviour)c);
			if (c is Collider)
				colliders.Add((Collider)c);
		}

		internal static void Sync(GameObject go)
		{
			if (building > 0 || go.destroyed)
				return;
			bool now = go.activeInHierarchy && !go.asset;
			if (now != go.known)
			{
				go.known = now;
				foreach (Component c in go.components.ToArray())
				{
					Behaviour b = c as Behaviour;
					if (b == null)
						continue;
					if (now)
						Wake(b);
					else
					{
						Sleep(b);
						if (b is MonoBehaviour)
							((MonoBehaviour)b).StopAllCoroutines();
					}
				}
			}
			foreach (Transform child in go.transform.kids.ToArray())
				Sync(child.gameObject);
		}

		internal static void Wake(Behaviour b)
		{
			if (!b.Live || !b.go.known)
				return;
			MonoBehaviour m = b as MonoBehaviour;
			if (m != null && !m.awoken)
			{
				m.awoken = true;
				Call(m, "Awake", null);
			}
			if (b.isEnabled && !b.enabledSent && b.Live && b.go.known)
			{
				b.enabledSent = true;
				if (m != null)
					Call(m, "OnEnable", null);
				else
					b.OnEnabled();
			}
		}

		internal static void Sleep(Behaviour b)
		{
			if (!b.enabledSent)
				return;
			b.enabledSent = false;
			if (b is MonoBehaviour)
				Call((MonoBehaviour)b, "OnDisable", null);
			else
				b.OnDisabled();
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed)
				return;
			GameObject go = obj as GameObject;
			if (go == null)
			{
				Component c = (Component)obj;
				if (c is Transform)
					return;
				Retire(c);
				c.go.components.Remove(c);
				return;
			}
			foreach (Transform child in go.transform.kids.ToArray())
				DestroyNow(child.gameObject);
			foreach (Component c in go.components.ToArray())
				Retire(c);
			go.destroyed = true;
			Transform parent = go.transform.p;
			if (parent != null)
				parent.kids.Remove(go.transform);
		}

		// a component's end: OnDisable, its coroutines and invokes stopped, OnDestroy
		static void Retire(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b != null)
				Sleep(b);
			MonoBehaviour m = c as MonoBehaviour;
			if (m != null)
			{
				m.StopAllCoroutines();
				CancelInvoke(m, null);
				if (m.awoken)
					Call(m, "OnDestroy", null);
			}
			c.destroyed = true;
		}

		// messages, found by name on the script's class or its bases, public or not
		internal static bool Call(MonoBehaviour m, string name, object arg)
		{
			object result;
			return Call(m, name, arg, out result);
		}

		internal static bool Call(MonoBehaviour m, string name, object arg, out object result)
		{
			result = null;
			MethodInfo mi = Find(m.GetType(), name);
			if (mi == null)
				return false;
			try
			{
				result = mi.Invoke(m, mi.GetParameters().Length == 0 ? null : new object[] { arg });
			}
			catch (Exception e)
			{
				Debug.LogError(e is TargetInvocationException ? e.InnerException : e);
			}
			return true;
		}

		static MethodInfo Find(Type type, string name)
		{
			Dictionary<string, MethodInfo> byName;
			if (!methods.TryGetValue(type, out byName))
				methods[type] = byName = new Dictionary<string, MethodInfo>();
			MethodInfo found;
			if (byName.TryGetValue(name, out found))
				return found;
			for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
					if (mi.Name == name && mi.GetParameters().Length <= 1)
					{
						found = mi;
						break;
					}
			byName[name] = found;
			return found;
		}

		// coroutines and invokes
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			Coroutine co = new Coroutine { owner = owner, routine = routine, name = name };
			if (routine == null || !owner.go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started: " + (routine == null ? name + " is not a coroutine" : owner.name + " is inactive"));
				co.done = true;
				return co;
			}
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		static void Advance(Coroutine co)
		{
			co.lastFrame = frame;
			bool more = false;
			try
			{
				more = co.routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogError(e);
			}
			if (!more)
			{
				co.done = true;
				return;
			}
			co.wait = co.routine.Current;
			WaitForSeconds w = co.wait as WaitForSeconds;
			if (w != null)
				co.resumeAt = Time.time + w.seconds;
		}

		static void RunCoroutines()
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done || co.lastFrame == frame)
					continue;
				if (co.owner.destroyed)
				{
					co.done = true;
					continue;
				}
				object w = co.wait;
				if (w is WaitForSeconds && Time.time < co.resumeAt - 1e-5f)
					continue;
				if (w is AsyncOperation && !((AsyncOperation)w).isDone)
					continue;
				if (w is Coroutine && !((Coroutine)w).done)
					continue;
				Advance(co);
			}
			coroutines.RemoveAll(c => c.done);
		}

		internal static void AddInvoke(MonoBehaviour owner, string name, float time, float rate)
		{
			invokes.Add(new Invocation { owner = owner, name = name, at = Time.time + time, rate = rate });
		}

		internal static void CancelInvoke(MonoBehaviour owner, string name)
		{
			foreach (Invocation inv in invokes)
				if (ReferenceEquals(inv.owner, owner) && (name == null || inv.name == name))
					inv.cancelled = true;
		}

		static void RunInvokes()
		{
			foreach (Invocation inv in invokes.ToArray())
			{
				if (inv.cancelled || Time.time < inv.at - 1e-5f)
					continue;
				if (inv.owner.destroyed)
				{
					inv.cancelled = true;
					continue;
				}
				if (inv.rate > 0)
					inv.at += inv.rate;
				else
					inv.cancelled = true;
				Call(inv.owner, inv.name, null);
			}
			invokes.RemoveAll(i => i.cancelled);
		}

		// Application.LoadLevelAsync: the scene is built on the next frame; as in Unity, a scene that does not
		// exist is an error and gives no operation
		internal static AsyncOperation LoadLevelAsync(string name)
		{
			if (!scenes.ContainsKey(name))
			{
				Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return null;
			}
			pendingScene = name;
			pendingOp = new AsyncOperation();
			return pendingOp;
		}
	}
}
