// Stand-in for the Unity 3/4 engine (not Unity's code): the life cycle — objects, messages by name, coroutines, the frame loop, scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		static int orderCounter;
		internal static bool playing;
		internal static int building;							// > 0 while a scene builder runs: nothing wakes up before it returns
		static List<GameObject> built = new List<GameObject>();
		static List<Object> destroyLater = new List<Object>();
		internal static int levelToLoad = -1;
		internal static bool quit;

		// ---------------------------------------------------------------- objects

		internal static void Register(GameObject go)
		{
			go.order = ++orderCounter;
			objects.Add(go);
			if (building > 0) built.Add(go);
		}

		static bool Live(GameObject go) { return !go.destroyed && !go.isPrefab; }
		static bool CanWake(GameObject go) { return playing && building == 0 && Live(go); }

		internal static Component AddComponent(GameObject go, Type type)
		{
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (go.GetComponent(req.type) == null) AddComponent(go, req.type);
			Component c = (Component)Activator.CreateInstance(type, true);
			FillSerializedFields(c);
			go.Attach(c);
			if (go.activeSelf && go.awoken && CanWake(go)) Wake(c);
			return c;
		}

		// the serializer never hands a script null arrays, strings or serializable classes in its public fields
		static void FillSerializedFields(Component c)
		{
			for (Type t = c.GetType(); t != null && t.Assembly != typeof(Engine).Assembly; t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.GetValue(c) != null) continue;
					Type ft = f.FieldType;
					if (ft == typeof(string)) f.SetValue(c, "");
					else if (ft.IsArray) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
					else if (ft.IsClass && !typeof(Object).IsAssignableFrom(ft) && ft.IsDefined(typeof(SerializableAttribute), false) && ft.GetConstructor(Type.EmptyTypes) != null)
						f.SetValue(c, Activator.CreateInstance(ft));
				}
			}
		}

		internal static void SetActive(GameObject go, bool value)
		{
			if (go.activeSelf == value) return;
			go.activeSelf = value;
			if (!Live(go)) return;
			if (value)
			{
				if (!go.awoken) { if (CanWake(go)) WakeObject(go); }
				else foreach (Component c in go.components.ToArray()) EnableBehaviour(c as Behaviour);
			}
			else
			{
				foreach (Component c in go.components.ToArray())
				{
					if (c is MonoBehaviour) StopCoroutines((MonoBehaviour)c);
					DisableBehaviour(c as Behaviour);
				}
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if ((object)b.go == null || !b.go.activeSelf || !b.awoken || !Live(b.go)) return;
			if (b.enabled) EnableBehaviour(b); else DisableBehaviour(b);
		}

		static void WakeObject(GameObject go)
		{
			go.awoken = true;
			foreach (Component c in go.components.ToArray())
			{
				if (go.destroyed || !go.activeSelf) return;
				Wake(c);
			}
		}

		static void Wake(Component c)
		{
			Behaviour b = c as Behaviour;
			if ((object)b == null || b.destroyed || b.awoken) return;
			b.awoken = true;
			Send(b, "Awake");
			EnableBehaviour(b);
		}

		static void EnableBehaviour(Behaviour b)
		{
			if ((object)b == null || b.destroyed || !b.enabled || b.enableCalled || !b.awoken || !b.go.activeSelf) return;
			b.enableCalled = true;
			Send(b, "OnEnable");
		}

		static void DisableBehaviour(Behaviour b)
		{
			if ((object)b == null || !b.enableCalled) return;
			b.enableCalled = false;
			Send(b, "OnDisable");
		}

		internal static void DestroyLater(Object obj)
		{
			if (!Object.IsNull(obj)) destroyLater.Add(obj);
		}

		internal static void DestroyNow(Object obj)
		{
			if (Object.IsNull(obj)) return;
			GameObject go = obj as GameObject;
			if ((object)go != null)
			{
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToArray()) DestroyComponent(c);
				if ((object)go.transform.parentT != null) go.transform.parentT.children.Remove(go.transform);
				go.destroyed = true;
				objects.Remove(go);
				return;
			}
			if (obj is Transform) { DestroyNow(((Transform)obj).gameObject); return; }
			Component comp = obj as Component;
			if ((object)comp != null) { DestroyComponent(comp); comp.go.components.Remove(comp); return; }
			obj.destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			if (c.destroyed) return;
			Behaviour b = c as Behaviour;
			if ((object)b != null)
			{
				if (b is MonoBehaviour) StopCoroutines((MonoBehaviour)b);
				DisableBehaviour(b);
				if (b.awoken) Send(b, "OnDestroy");
			}
			c.destroyed = true;
		}

		// ---------------------------------------------------------------- instantiate

		internal static Object Instantiate(Object original)
		{
			GameObject srcGo = original as GameObject;
			Component srcComp = original as Component;
			if ((object)srcGo == null && (object)srcComp == null)
			{
				Object copy = original.ShallowCopy();
				copy.destroyed = false;
				return copy;
			}
			if ((object)srcGo == null) srcGo = srcComp.gameObject;

			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<GameObject> copies = new List<GameObject>();
			CopyTree(srcGo, map, copies);
			foreach (GameObject go in copies)
				foreach (Component c in go.components)
				{
					RepointFields(c, map);
					c.OnCloned(map);
				}
			GameObject root = copies[0];
			Transform rt = root.transform;
			rt.parentT = null;
			rt.localPosition = srcGo.transform.position;
			rt.localRotation = srcGo.transform.rotation;
			rt.localScale = srcGo.transform.lossyScale;
			foreach (GameObject go in copies)
				if (go.activeSelf && CanWake(go) && !go.awoken) WakeObject(go);
			return (object)srcComp != null ? (Object)map[srcComp] : root;
		}

		static void CopyTree(GameObject src, Dictionary<Object, Object> map, List<GameObject> copies)
		{
			GameObject go = new GameObject(src.name, false);
			go.activeSelf = src.activeSelf;
			map[src] = go;
			copies.Add(go);
			foreach (Component c in src.components)
			{
				if (c.destroyed) continue;
				Component copy = (Component)c.ShallowCopy();
				copy.destroyed = false;
				Behaviour b = copy as Behaviour;
				if ((object)b != null) { b.awoken = false; b.enableCalled = false; b.started = false; }
				go.Attach(copy);
				map[c] = copy;
			}
			foreach (Transform child in src.transform.children) CopyTree(child.gameObject, map, copies);
		}

		// references into the copied hierarchy point at the copies; arrays and lists are the copy's own
		static void RepointFields(Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType(); t != null && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(Transform); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(c);
					if (v == null) continue;
					if (v is Object)
					{
						Object mapped;
						if (map.TryGetValue((Object)v, out mapped)) f.SetValue(c, mapped);
					}
					else if (v is Array)
					{
						Array arr = (Array)((Array)v).Clone();
						for (int i = 0; i < arr.Length; i++)
						{
							Object e = arr.GetValue(i) as Object;
							Object mapped;
							if ((object)e != null && map.TryGetValue(e, out mapped)) arr.SetValue(mapped, i);
						}
						f.SetValue(c, arr);
					}
					else if (v is IList && v.GetType().IsGenericType)
					{
						IList list = (IList)Activator.CreateInstance(v.GetType());
						foreach (object e in (IList)v)
						{
							Object mapped;
							list.Add(e is Object && map.TryGetValue((Object)e, out mapped) ? mapped : e);
						}
						f.SetValue(c, list);
					}
				}
			}
		}

		// ---------------------------------------------------------------- messages

		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		internal static MethodInfo FindMessage(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name) { m = mi; break; }
				if (m != null) break;
			}
			methods[key] = m;
			return m;
		}

		internal static bool Send(Behaviour b, string message, params object[] args)
		{
			if (!(b is MonoBehaviour) || b.destroyed) return false;
			MethodInfo m = FindMessage(b.GetType(), message);
			if (m == null) return false;
			object[] pass = m.GetParameters().Length == 0 ? null : args;
			try
			{
				object result = m.Invoke(b, pass);
				IEnumerator routine = result as IEnumerator;
				if (routine != null) StartCoroutine((MonoBehaviour)b, routine);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException, b.GetType().Name + "." + message); }
			return true;
		}

		static List<Behaviour> Behaviours(bool needStarted)
		{
			List<Behaviour> list = new List<Behaviour>();
			foreach (GameObject go in objects.ToArray())
			{
				if (!Live(go) || !go.activeSelf || !go.awoken) continue;
				foreach (Component c in go.components)
				{
					Behaviour b = c as MonoBehaviour;
					if ((object)b != null && !b.destroyed && b.enabled && b.awoken && (!needStarted || b.started)) list.Add(b);
				}
			}
			return list;
		}

		static bool Runs(Behaviour b) { return !b.destroyed && b.enabled && b.go.activeSelf && !b.go.destroyed; }

		static void Broadcast(string message)
		{
			foreach (Behaviour b in Behaviours(true))
				if (Runs(b)) Send(b, message);
		}

		// ---------------------------------------------------------------- coroutines

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public Coroutine handle = new Coroutine();
			public object wait;
			public float resumeAt;
			public int frame;
		}
		static List<Routine> routines = new List<Routine>();
		static int frameCount;

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine r = new Routine();
			r.owner = owner;
			r.body = body;
			if (owner.destroyed || !owner.go.activeSelf)
			{
				Debug.LogError("no coroutine started: the object '" + owner.name + "' is not active");
				r.handle.done = true;
				return r.handle;
			}
			routines.Add(r);
			Step(r);
			return r.handle;
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Routine r in routines.ToArray())
				if (ReferenceEquals(r.owner, owner)) Finish(r);
		}

		static void Finish(Routine r)
		{
			r.handle.done = true;
			routines.Remove(r);
		}

		static void Step(Routine r)
		{
			bool more;
			try { more = r.body.MoveNext(); }
			catch (Exception e) { Debug.LogException(e, r.owner.GetType().Name + " coroutine"); more = false; }
			if (!more || r.handle.done) { Finish(r); return; }
			r.wait = r.body.Current;
			r.frame = frameCount;
			WaitForSeconds ws = r.wait as WaitForSeconds;
			if (ws != null) r.resumeAt = Time.time + ws.seconds;
		}

		static bool Ready(Routine r, bool endOfFrame)
		{
			if (r.wait is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame) return false;
			if (r.wait is WaitForSeconds) return Time.time >= r.resumeAt - 1e-5f;
			if (r.wait is Coroutine) return ((Coroutine)r.wait).done;
			return r.frame < frameCount;
		}

		static void RunRoutines(bool endOfFrame)
		{
			foreach (Routine r in routines.ToArray())
			{
				if (r.handle.done) continue;
				if (r.owner.destroyed || !r.owner.go.activeSelf || r.owner.go.destroyed) { Finish(r); continue; }
				if (Ready(r, endOfFrame)) Step(r);
			}
		}

		// ---------------------------------------------------------------- frame loop

		internal static void Frame()
		{
			frameCount++;
			// Time advances by the fixed Player.FrameTime each frame, not by measured time as in
			// Unity.
			Time.deltaTime = Player.FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Input.BeginFrame();

			foreach (Behaviour b in Behaviours(false))
			{
				if (b.started || !Runs(b)) continue;
				b.started = true;
				Send(b, "Start");
			}
			if (Time.deltaTime > 0)
			{
				// FixedUpdate runs once per frame with the frame's deltaTime, unlike Unity, which
				// runs it zero or more times per frame at Time.fixedDeltaTime.
				Broadcast("FixedUpdate");
				PhysicsWorld.Step(Time.deltaTime);
			}
			Broadcast("Update");
			RunRoutines(false);
			Animation.AdvanceAll(objects, Time.deltaTime);
			Broadcast("LateUpdate");
			GUIScreen.Draw(Behaviours(true));
			RunRoutines(true);

			foreach (Object o in destroyLater.ToArray()) DestroyNow(o);
			destroyLater.Clear();
			if (levelToLoad >= 0) LoadScene();
			Input.EndFrame();
		}

		static void LoadScene()
		{
			int index = levelToLoad;
			levelToLoad = -1;
			foreach (GameObject go in objects.ToArray())
			{
				if (go.isPrefab || go.destroyed) continue;
				if (Root(go).keepOnLoad) continue;
				if ((object)go.transform.parentT == null) DestroyNow(go);
			}
			Build(index);
		}

		static GameObject Root(GameObject go)
		{
			Transform t = go.transform;
			while ((object)t.parentT != null) t = t.parentT;
			return t.gameObject;
		}

		internal static void Build(int index)
		{
			Player.SceneInfo scene = Player.Scene(index);
			Application.loadedLevelName = scene.name;
			building++;
			try { scene.build(); }
			finally { building--; }
			List<GameObject> fresh = new List<GameObject>(built);
			built.Clear();
			foreach (GameObject go in fresh)
				if (go.activeSelf && CanWake(go) && !go.awoken) WakeObject(go);
		}

		internal static void MarkPrefab(GameObject go)
		{
			go.isPrefab = true;
			objects.Remove(go);
			built.Remove(go);
			foreach (Transform child in go.transform.children) MarkPrefab(child.gameObject);
		}
	}
}
