// Stand-in for the engine's player loop (host API): scenes, prefab assets, Instantiate's copy, messages, coroutines and frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		static List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		static Dictionary<string, MethodInfo[]> methods = new Dictionary<string, MethodInfo[]>();
		static List<GameObject> heldBack = new List<GameObject>();
		internal static bool building;
		static int pendingLoad = -1;
		static AsyncOperation pendingOp;

		public static float FrameTime = 1f / 30f;

		public static void AddScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }

		public static GameObject Prefab(string name) { return new GameObject(name, true); }

		public static GameObject Prefab(string name, Transform parent)
		{
			GameObject go = new GameObject(name, true);
			go.transform.parent = parent;
			return go;
		}

		public static List<GameObject> SceneObjects() { return new List<GameObject>(objects); }

		internal static void Register(GameObject go)
		{
			objects.Add(go);
			if (building) heldBack.Add(go);
		}

		internal static List<GameObject> Tree(GameObject root)
		{
			List<GameObject> list = new List<GameObject>();
			list.Add(root);
			for (int i = 0; i < list.Count; i++)
				foreach (Transform child in list[i].transform.children) list.Add(child.gameObject);
			return list;
		}

		internal static int SceneIndex(string name) { return scenes.FindIndex(s => s.Key == name); }

		internal static AsyncOperation RequestLoad(int index)
		{
			if (index < 0 || index >= scenes.Count)
			{
				Debug.LogError("Scene " + index + " couldn't be loaded: it is not in the build list");
				return new AsyncOperation();
			}
			pendingLoad = index;
			pendingOp = new AsyncOperation();
			return pendingOp;
		}

		/// <summary>
		/// Unlike Unity's player loop, a frame here never sends FixedUpdate or LateUpdate.
		/// </summary>
		public static void Step(float seconds)
		{
			Time.Advance(seconds);
			foreach (MonoBehaviour mb in Behaviours())
			{
				if (mb.started || !Runs(mb)) continue;
				mb.started = true;
				Send(mb, "Start");
			}
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.started && Runs(mb)) Send(mb, "Update");
			foreach (Coroutine co in coroutines.ToArray())
				if (co.Ready()) co.Resume();
			coroutines.RemoveAll(co => co.done);
			// OnGUI runs once per frame here, whereas Unity calls it once per GUI event, usually
			// several times a frame.
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.started && Runs(mb)) Send(mb, "OnGUI");
			GUI.EndFrame();
			Input.EndFrame();
			while (destroyQueue.Count > 0)
			{
				Object[] queue = destroyQueue.ToArray();
				destroyQueue.Clear();
				foreach (Object o in queue) if (o) DestroyNow(o);
			}
			if (pendingLoad >= 0) Load();
		}

		public static void Run(float seconds)
		{
			int frames = Math.Max(1, (int)Math.Round(seconds / FrameTime));
			for (int i = 0; i < frames; i++) Step(FrameTime);
		}

		public static void LoadScene(string name)
		{
			RequestLoad(SceneIndex(name));
			Load();
		}

		public static void Quit()
		{
			foreach (MonoBehaviour mb in Behaviours()) Send(mb, "OnApplicationQuit");
		}

		public static void Reset()
		{
			foreach (GameObject go in SceneObjects())
				if (!go.destroyed && go.transform.parent == null) DestroyNow(go);
			objects.Clear();
			destroyQueue.Clear();
			coroutines.Clear();
			scenes.Clear();
			heldBack.Clear();
			building = false;
			pendingLoad = -1;
			pendingOp = null;
			PlayerPrefs.DeleteAll();
			Time.Reset();
			Input.Reset();
			Application.loadedLevel = -1;
			Application.loadedLevelName = "";
		}

		static void Load()
		{
			int index = pendingLoad;
			AsyncOperation op = pendingOp;
			pendingLoad = -1;
			pendingOp = null;
			foreach (GameObject go in SceneObjects())
				if (!go.destroyed && go.transform.parent == null && !go.keepOnLoad) DestroyNow(go);
			Application.loadedLevel = index;
			Application.loadedLevelName = scenes[index].Key;
			Time.timeSinceLevelLoad = 0f;
			building = true;
			try { scenes[index].Value(); }
			catch (Exception e) { Debug.LogError(e.ToString()); }
			finally { building = false; }
			GameObject[] made = heldBack.ToArray();
			heldBack.Clear();
			foreach (GameObject go in made)
				if (!go.destroyed && !go.awoken && go.activeInHierarchy) AwakenObject(go);
			if (op != null) op.isDone = true;
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in objects)
				foreach (Component c in go.components)
					if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
			return list;
		}

		static bool Runs(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.go.awoken && mb.go.activeInHierarchy; }

		internal static void Activate(GameObject go)
		{
			if (building && heldBack.Contains(go)) return;
			if (!go.awoken) { AwakenObject(go); return; }
			foreach (Component c in go.components.ToArray())
				if (c is Behaviour && ((Behaviour)c).enabled) Send(c, "OnEnable");
		}

		internal static void AwakenObject(GameObject go)
		{
			go.awoken = true;
			foreach (Component c in go.components.ToArray()) Awaken(c);
		}

		internal static void Awaken(Component c)
		{
			if (!(c is MonoBehaviour)) return;
			Send(c, "Awake");
			if (((Behaviour)c).enabled && !c.destroyed && c.go.activeInHierarchy) Send(c, "OnEnable");
		}

		internal static void Deactivate(GameObject go)
		{
			StopCoroutines(go);
			if (!go.awoken) return;
			foreach (Component c in go.components.ToArray())
				if (c is Behaviour && ((Behaviour)c).enabled) Send(c, "OnDisable");
		}

		static void StopCoroutines(GameObject go)
		{
			foreach (Coroutine co in coroutines)
				if (co.owner.go == go) co.done = true;
		}

		internal static void DestroyNow(Object o)
		{
			GameObject go = o as GameObject;
			Component comp = o as Component;
			if (comp != null && !(comp is Transform))
			{
				if (comp is Behaviour && ((Behaviour)comp).enabled && comp.go.awoken && comp.go.activeInHierarchy) Send(comp, "OnDisable");
				if (comp.go.awoken) Send(comp, "OnDestroy");
				comp.go.components.Remove(comp);
				comp.destroyed = true;
				return;
			}
			if (comp != null) go = comp.gameObject;
			if (go == null) { o.destroyed = true; return; }
			List<GameObject> tree = Tree(go);
			foreach (GameObject g in tree)
				if (g.activeInHierarchy) Deactivate(g);
			foreach (GameObject g in tree)
				if (g.awoken)
					foreach (Component c in g.components.ToArray()) Send(c, "OnDestroy");
			go.transform.Detach();
			foreach (GameObject g in tree)
			{
				g.destroyed = true;
				foreach (Component c in g.components) c.destroyed = true;
				objects.Remove(g);
			}
		}

		public static bool Send(Component target, string name) { return Send(target, name, null); }

		public static bool Send(Component target, string name, object value)
		{
			if (!(target is MonoBehaviour)) return false;
			MethodInfo m = FindMethod(target.GetType(), name, value != null);
			if (m == null) return false;
			try { m.Invoke(target, m.GetParameters().Length == 1 ? new object[] { value } : null); }
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException.ToString()); }
			return true;
		}

		static MethodInfo FindMethod(Type type, string name, bool withArg)
		{
			string key = type.FullName + ":" + name;
			MethodInfo[] found;
			if (!methods.TryGetValue(key, out found))
			{
				found = new MethodInfo[2];
				for (Type t = type; t != null && t != typeof(MonoBehaviour) && found[0] == null && found[1] == null; t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.Name == name && m.GetParameters().Length < 2) found[m.GetParameters().Length] = m;
				methods[key] = found;
			}
			if (withArg && found[1] != null) return found[1];
			return found[0] != null ? found[0] : found[1];
		}

		internal static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation, out Dictionary<Object, Object> map)
		{
			map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<GameObject> sources = new List<GameObject>();
			GameObject root = CopyTree(original, null, map, sources);
			root.name = original.name + "(Clone)";
			root.transform.position = position;
			root.transform.rotation = rotation;
			foreach (GameObject src in sources)
			{
				GameObject dst = (GameObject)map[src];
				foreach (Component c in src.components)
				{
					if (c is Transform) continue;
					Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
					copy.go = dst;
					dst.components.Add(copy);
					map[c] = copy;
				}
			}
			foreach (GameObject src in sources)
				foreach (Component c in src.components)
					if (!(c is Transform)) CopyFields(c, map[c], map);
			if (!building)
				foreach (GameObject src in sources)
				{
					GameObject dst = (GameObject)map[src];
					if (!dst.destroyed && !dst.awoken && dst.activeInHierarchy) AwakenObject(dst);
				}
			return root;
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<GameObject> sources)
		{
			GameObject dst = new GameObject(src.name, false);
			dst.tag = src.tag;
			dst.layer = src.layer;
			dst.SetActiveRaw(src.activeSelf);
			if (parent != null) { dst.transform.parent = parent; }
			dst.transform.localPosition = src.transform.localPosition;
			dst.transform.localRotation = src.transform.localRotation;
			dst.transform.localScale = src.transform.localScale;
			map[src] = dst;
			map[src.transform] = dst.transform;
			sources.Add(src);
			foreach (Transform child in src.transform.children) CopyTree(child.gameObject, dst.transform, map, sources);
			return dst;
		}

		static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
		{
			if (src is Behaviour) ((Behaviour)dst).SetEnabledRaw(((Behaviour)src).enabled);
			// Copies only public fields, whereas Unity's Instantiate also copies private fields
			// marked SerializeField.
			foreach (FieldInfo f in src.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				if (f.IsInitOnly || f.IsNotSerialized) continue;
				bool skip;
				object value = CopyValue(f.GetValue(src), f.FieldType, map, out skip);
				if (!skip) f.SetValue(dst, value);
			}
		}

		static object CopyValue(object value, Type type, Dictionary<Object, Object> map, out bool skip)
		{
			skip = false;
			bool isList = type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>);
			if (typeof(Delegate).IsAssignableFrom(type) || (typeof(IDictionary).IsAssignableFrom(type))) { skip = true; return null; }
			if (type.IsArray)
			{
				Array from = value as Array;
				Type element = type.GetElementType();
				Array to = Array.CreateInstance(element, from == null ? 0 : from.Length);
				for (int i = 0; i < to.Length; i++) to.SetValue(CopyValue(from.GetValue(i), element, map, out skip), i);
				skip = false;
				return to;
			}
			if (isList)
			{
				IList to = (IList)Activator.CreateInstance(type);
				Type element = type.GetGenericArguments()[0];
				if (value != null)
					foreach (object item in (IList)value) to.Add(CopyValue(item, element, map, out skip));
				skip = false;
				return to;
			}
			if (value == null) return null;
			Object obj = value as Object;
			if (obj != null)
			{
				Object mapped;
				return map.TryGetValue(obj, out mapped) ? mapped : obj;
			}
			// Copies every value type, whereas Unity skips custom structs that lack the
			// Serializable attribute.
			if (type.IsValueType || type == typeof(string)) return value;
			if (type.IsDefined(typeof(SerializableAttribute), false))
			{
				object copy = Activator.CreateInstance(value.GetType(), true);
				CopyFields(value, copy, map);
				return copy;
			}
			skip = true;
			return null;
		}
	}
}
