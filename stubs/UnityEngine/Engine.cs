// Stand-in for the Unity player loop. Unity itself cannot run here: this small engine runs the game's
// components the way the game expects Unity to (lifecycle messages, frames, coroutines, Invoke, SendMessage,
// Instantiate and Destroy, 2D triggers, mouse and key input, focus), written from the game's callers.
// The host (player/ and the tests) drives it through the public members of this class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameStep = 1f / 60f;

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<(MonoBehaviour owner, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
		static readonly List<Object> toDestroy = new List<Object>();
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
		static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();
		static bool loading;
		static string pendingKey;

		static int frameCount;
		public static bool quitRequested { get; internal set; }
		public static IEnumerable<GameObject> Objects => objects.ToArray();

		/// <summary>Empties the scene, the clock, the input and the plugin stand-ins, and reloads PlayerPrefs.</summary>
		public static void Reset()
		{
			foreach (GameObject g in objects) MarkDestroyed(g);
			objects.Clear(); coroutines.Clear(); invokes.Clear(); toDestroy.Clear(); touching.Clear();
			frameCount = 0; quitRequested = false; pendingKey = null; Input.keyUp = null;
			Time.Reset();
			PlayerPrefs.Reload();
			AndroidInAppPurchaseManager.Instance.SetPaidForTests(false);
			AndroidAdMobController.Instance = new AndroidAdMobController();
		}

		/// <summary>Scene loading: components added until EndScene get Awake and OnEnable only then, as a loaded scene does.</summary>
		public static void BeginScene() => loading = true;
		public static void EndScene()
		{
			loading = false;
			foreach (GameObject g in objects.ToArray())
				if (g.transform.parent == null) Wake(g);
		}

		/// <summary>A prefab: an asset outside the scene, that only Instantiate brings in.</summary>
		public static GameObject Prefab(string name) => new GameObject(name) { isPrefab = true };

		/// <summary>The first active object of that name.</summary>
		public static GameObject Find(string name) => objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

		internal static void Register(GameObject g) => objects.Add(g);

		/// <summary>What the renderer would draw: every active object with a visible sprite, image or text.</summary>
		public static IEnumerable<string> Screen()
		{
			foreach (GameObject g in objects.ToArray())
			{
				if (!g.activeInHierarchy) continue;
				Vector3 p = g.transform.position;
				string where = " (" + p.x.ToString("0.##", CultureInfo.InvariantCulture) + ", " + p.y.ToString("0.##", CultureInfo.InvariantCulture) + ")";
				foreach (Component c in g.components)
				{
					if (c is SpriteRenderer sr && sr.enabled && sr.sprite != null && sr.color.a > 0.01f) yield return g.name + ": " + sr.sprite.name + where;
					else if (c is UI.Image img && img.visible && img.sprite != null) yield return g.name + ": " + img.sprite.name + where;
					else if (c is UI.Text txt && txt.visible && txt.text.Length > 0) yield return g.name + ": \"" + txt.text + "\"" + where;
				}
			}
		}

		// ------------------------------------------------------------------ frames

		public static void Run(float seconds)
		{
			for (int i = 0, n = (int)Math.Round(seconds / FrameStep); i < n && !quitRequested; i++) Step();
		}

		public static void Step()
		{
			frameCount++;
			Input.keyUp = pendingKey;
			pendingKey = null;
			// The clock moves by exactly FrameStep each frame, unlike Unity, where a frame's
			// length follows real time.
			Time.Advance(FrameStep);

			RunPendingStarts();
			foreach (MonoBehaviour mb in LiveBehaviours()) if (mb.started && IsLive(mb)) Call(mb, "Update");

			foreach (var inv in invokes.Where(i => i.time <= Time.time).ToArray())
			{
				invokes.Remove(inv);
				if (!inv.owner.destroyed) CallMessage(inv.owner, inv.method, null, false);
			}
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done) continue;
				bool due = c.waitFor != null ? c.waitFor.isDone : c.resumeFrame <= frameCount && c.resumeTime <= Time.time;
				if (due) Advance(c);
			}
			coroutines.RemoveAll(c => c.done);

			foreach (GameObject g in objects.ToArray())
				foreach (Animator a in g.components.OfType<Animator>().ToArray())
					if (g.activeInHierarchy) a.Tick();

			foreach (MonoBehaviour mb in LiveBehaviours()) if (mb.started && IsLive(mb)) Call(mb, "LateUpdate");

			// Trigger messages go out here, after LateUpdate; Unity runs its 2D physics step, and
			// so OnTriggerEnter2D, before Update of the frame.
			CheckTriggers();
			FlushDestroyed();
			Input.keyUp = null;
		}

		static void RunPendingStarts()
		{
			foreach (MonoBehaviour mb in LiveBehaviours())
				if (!mb.started && IsLive(mb))
				{
					mb.started = true;
					Call(mb, "Start");
				}
		}

		static bool IsLive(Behaviour b) => b.isEnabled && !b.destroyed && b.gameObject.activeInHierarchy;

		static List<MonoBehaviour> LiveBehaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject g in objects)
				if (g.activeInHierarchy)
					foreach (Component c in g.components)
						if (c is MonoBehaviour mb && mb.isEnabled) list.Add(mb);
			return list;
		}

		// ------------------------------------------------------------------ input

		/// <summary>Touches the world point: the topmost live collider there gets OnMouseDown, then OnMouseUp.</summary>
		public static GameObject Tap(float x, float y)
		{
			RunPendingStarts();
			Collider2D hit = null;
			foreach (Collider2D c in LiveColliders())
				if (c.Contains(new Vector2(x, y)) && (hit == null || c.transform.position.z <= hit.transform.position.z)) hit = c;
			if (hit == null) return null;
			MouseClick(hit.gameObject);
			return hit.gameObject;
		}

		/// <summary>Presses the active object of that name: a UI button, or an object with a collider. False when there is none.</summary>
		public static bool Click(string name)
		{
			RunPendingStarts();
			GameObject g = Find(name);
			if (g == null) return false;
			UI.Button button = g.GetComponent<UI.Button>();
			if (button != null && button.enabled)
			{
				button.Press();
				return true;
			}
			Collider2D col = g.GetComponent<Collider2D>();
			if (col == null || !col.enabled) return false;
			MouseClick(g);
			return true;
		}

		/// <summary>
		/// Down and up are sent back to back and nothing else; Unity also sends OnMouseUpAsButton
		/// when the release lands on the collider that was pressed.
		/// </summary>
		static void MouseClick(GameObject g)
		{
			BroadcastTo(g, "OnMouseDown", null, false);
			BroadcastTo(g, "OnMouseUp", null, false);
		}

		/// <summary>The key goes up during the next frame (Input.GetKeyUp).</summary>
		public static void PressKey(string key) => pendingKey = key;

		/// <summary>OnApplicationFocus to every live component.</summary>
		public static void Focus(bool focus)
		{
			foreach (MonoBehaviour mb in LiveBehaviours()) CallMessage(mb, "OnApplicationFocus", focus, true, false);
		}

		// ------------------------------------------------------------------ lifecycle

		internal static Component AddComponent(GameObject g, Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = g;
			if (c is Transform t)
			{
				Transform old = g.transform;
				t.local = old.local; t.rotation = old.rotation; t.localScale = old.localScale;
				t.parentTransform = old.parentTransform;
				t.children.AddRange(old.children);
				foreach (Transform child in t.children) child.parentTransform = t;
				if (old.parentTransform != null) old.parentTransform.children[old.parentTransform.children.IndexOf(old)] = t;
				g.components[0] = t;
				return t;
			}
			g.components.Add(c);
			if (!loading && g.activeInHierarchy) WakeComponent(c);
			return c;
		}

		static void WakeComponent(Component c)
		{
			if (c is MonoBehaviour mb)
			{
				if (!mb.awoken)
				{
					mb.awoken = true;
					Call(mb, "Awake");
				}
				if (mb.isEnabled && !mb.destroyed) Call(mb, "OnEnable");
			}
			else if (!(c is Behaviour b) || b.isEnabled) c.OnEngineEnable();
		}

		static void Wake(GameObject g)
		{
			if (!g.activeInHierarchy) return;
			foreach (Component c in g.components.ToArray()) WakeComponent(c);
			foreach (Transform child in g.transform.children.ToArray()) Wake(child.gameObject);
		}

		static void Sleep(GameObject g)
		{
			if (!g.active) return;
			foreach (Component c in g.components.ToArray())
			{
				if (c is MonoBehaviour mb && mb.awoken && mb.isEnabled) Call(mb, "OnDisable");
				if (c is MonoBehaviour owner) StopCoroutines(co => co.owner == owner);
				if (c is Animator a) a.Stop();
			}
			foreach (Transform child in g.transform.children.ToArray()) Sleep(child.gameObject);
		}

		internal static void SetActive(GameObject g, bool value)
		{
			if (g.active == value) return;
			bool wasLive = g.activeInHierarchy;
			if (!value && wasLive) Sleep(g);
			g.active = value;
			if (value && !loading) Wake(g);
		}

		internal static void SetEnabled(Behaviour b, bool value)
		{
			if (b.isEnabled == value) return;
			b.isEnabled = value;
			if (b is MonoBehaviour mb && b.gameObject.activeInHierarchy && !loading)
			{
				if (value) WakeComponent(mb);
				else
				{
					// Disabling a behaviour here also stops its coroutines; in Unity they go on
					// until its GameObject is deactivated or destroyed.
					Call(mb, "OnDisable");
					StopCoroutines(c => c.owner == mb);
				}
			}
		}

		internal static void Destroy(Object obj)
		{
			if (!(obj is null) && !toDestroy.Contains(obj)) toDestroy.Add(obj);
		}

		/// <summary>
		/// Destroyed objects and components get OnDisable, through Sleep for a live object, but
		/// never OnDestroy, which Unity sends after OnDisable.
		/// </summary>
		static void FlushDestroyed()
		{
			foreach (Object obj in toDestroy.ToArray())
			{
				if (obj.destroyed) continue;
				if (obj is GameObject g)
				{
					if (g.activeInHierarchy) Sleep(g);
					g.transform.parentTransform?.children.Remove(g.transform);
					MarkDestroyed(g);
				}
				else if (obj is Component c)
				{
					if (c is MonoBehaviour mb && IsLive(mb)) Call(mb, "OnDisable");
					c.gameObject.components.Remove(c);
					c.destroyed = true;
				}
				else obj.destroyed = true;
			}
			toDestroy.Clear();
			objects.RemoveAll(g => g.destroyed);
			coroutines.RemoveAll(c => c.owner.destroyed);
			invokes.RemoveAll(i => i.owner.destroyed);
		}

		static void MarkDestroyed(GameObject g)
		{
			g.destroyed = true;
			foreach (Component c in g.components) c.destroyed = true;
			foreach (Transform child in g.transform.children) MarkDestroyed(child.gameObject);
		}

		// ------------------------------------------------------------------ messages

		static MethodInfo[] Methods(Type type, string name)
		{
			if (!methodCache.TryGetValue((type, name), out MethodInfo[] found))
			{
				List<MethodInfo> list = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(m => m.Name == name));
				methodCache[(type, name)] = found = list.ToArray();
			}
			return found;
		}

		static MethodInfo Fit(MethodInfo[] methods, object value, bool hasValue)
		{
			foreach (MethodInfo m in methods)
			{
				ParameterInfo[] ps = m.GetParameters();
				if (hasValue && ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value))) return m;
			}
			foreach (MethodInfo m in methods)
				if (m.GetParameters().Length == 0) return m;
			return null;
		}

		static void Call(MonoBehaviour mb, string method) => CallMessage(mb, method, null, false, false);

		// Calls a message method; an exception inside it is logged and the loop goes on, as in Unity.
		internal static bool CallMessage(MonoBehaviour mb, string method, object value, bool hasValue, bool routineToo = true)
		{
			MethodInfo m = Fit(Methods(mb.GetType(), method), value, hasValue);
			if (m == null) return false;
			object result = Invoke(mb, m, m.GetParameters().Length == 1 ? new[] { value } : null);
			if (result is IEnumerator routine) StartCoroutine(mb, routine, method);
			return true;
		}

		internal static object Invoke(object target, MethodInfo m, object[] args)
		{
			try
			{
				return m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				LogException(e.InnerException);
				return null;
			}
		}

		internal static void LogException(Exception e)
		{
			string where = e.StackTrace?.Split('\n').FirstOrDefault()?.Trim();
			Debug.LogError(e.GetType().Name + ": " + e.Message + (where == null ? "" : " (" + where + ")"));
		}

		static int BroadcastTo(GameObject g, string method, object value, bool hasValue)
		{
			int received = 0;
			foreach (Component c in g.components.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed && CallMessage(mb, method, value, hasValue)) received++;
			return received;
		}

		internal static void SendMessage(GameObject g, string method, object value, bool hasValue)
		{
			if (BroadcastTo(g, method, value, hasValue) == 0)
				Debug.LogError("SendMessage " + method + " has no receiver! (" + g.name + ")");
		}

		internal static IEnumerator CallForRoutine(MonoBehaviour mb, string method, object value)
		{
			MethodInfo m = Fit(Methods(mb.GetType(), method), value, value != null);
			if (m == null)
			{
				Debug.LogError("Coroutine '" + method + "' couldn't be started!");
				return null;
			}
			return Invoke(mb, m, m.GetParameters().Length == 1 ? new[] { value } : null) as IEnumerator;
		}

		// ------------------------------------------------------------------ coroutines and Invoke

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		static void Advance(Coroutine c)
		{
			c.waitFor = null;
			try
			{
				if (!c.routine.MoveNext())
				{
					c.done = true;
					return;
				}
			}
			catch (Exception e)
			{
				c.done = true;
				LogException(e);
				return;
			}
			object current = c.routine.Current;
			c.resumeFrame = frameCount + 1;
			c.resumeTime = 0;
			// Only WaitForSeconds and WWW are waited on; any other yielded value, a Coroutine
			// included, resumes next frame, whereas Unity holds a routine that yields a Coroutine
			// until that one ends.
			if (current is WaitForSeconds w) c.resumeTime = Time.time + w.seconds;
			else if (current is WWW www) c.waitFor = www;
		}

		internal static void StopCoroutines(Predicate<Coroutine> which)
		{
			foreach (Coroutine c in coroutines) if (which(c)) c.done = true;
		}

		internal static void Invoke(MonoBehaviour owner, string method, float delay) => invokes.Add((owner, method, Time.time + delay));
		internal static void CancelInvoke(MonoBehaviour owner) => invokes.RemoveAll(i => i.owner == owner);

		// ------------------------------------------------------------------ 2D triggers

		static IEnumerable<Collider2D> LiveColliders()
		{
			foreach (GameObject g in objects)
				if (g.activeInHierarchy)
					foreach (Component c in g.components)
						if (c is Collider2D col && col.isEnabled) yield return col;
		}

		/// <summary>
		/// Any overlap of colliders on two objects, one with a Rigidbody2D, sends OnTriggerEnter2D
		/// once as the pair first meets; there is no isTrigger, Stay or Exit here, while Unity
		/// sends trigger messages only when a collider is a trigger, collision messages otherwise,
		/// and also Stay and Exit ones.
		/// </summary>
		static void CheckTriggers()
		{
			Collider2D[] live = LiveColliders().ToArray();
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < live.Length; i++)
				for (int j = i + 1; j < live.Length; j++)
					if (live[i].gameObject != live[j].gameObject && (live[i].GetComponent<Rigidbody2D>() != null || live[j].GetComponent<Rigidbody2D>() != null)
						&& live[i].Overlaps(live[j])) now.Add((live[i], live[j]));
			foreach ((Collider2D a, Collider2D b) in now)
			{
				if (touching.Contains((a, b))) continue;
				if (IsLive(a) && IsLive(b)) BroadcastTo(a.gameObject, "OnTriggerEnter2D", b, true);
				if (IsLive(a) && IsLive(b)) BroadcastTo(b.gameObject, "OnTriggerEnter2D", a, true);
			}
			touching = now;
		}

		// ------------------------------------------------------------------ Instantiate

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null) throw new ArgumentException("The Object you want to instantiate is null.");
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<(Component, Component)> pairs = new List<(Component, Component)>();
			GameObject root = CloneTree(source, null, map, pairs);
			root.name = source.name + "(Clone)";
			foreach ((Component from, Component to) in pairs) CopyFields(from, to, map);
			root.transform.local = position ?? source.transform.position;
			root.transform.rotation = rotation ?? source.transform.rotation;
			if (!loading) Wake(root);
			return original is GameObject ? root : (Object)map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map, List<(Component, Component)> pairs)
		{
			GameObject copy = new GameObject(source.name) { tag = source.tag, active = source.active };
			if (source.transform is RectTransform) AddComponent(copy, typeof(RectTransform));
			if (parent != null)
			{
				copy.transform.parentTransform = parent;
				parent.children.Add(copy.transform);
			}
			map[source] = copy;
			foreach (Component c in source.components)
			{
				Component to = c is Transform ? copy.transform : (Component)Activator.CreateInstance(c.GetType(), true);
				to.gameObject = copy;
				if (!(c is Transform)) copy.components.Add(to);
				map[c] = to;
				pairs.Add((c, to));
			}
			foreach (Transform child in source.transform.children) CloneTree(child.gameObject, copy.transform, map, pairs);
			return copy;
		}

		// Copies what Unity serializes: public fields and [SerializeField] ones, of serializable types.
		static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			for (Type t = from.GetType(); t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField))) && Serializable(f.FieldType))
						f.SetValue(to, CopyValue(f.GetValue(from), map));
		}

		static bool Serializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return Serializable(t.GetElementType());
			// Dictionaries count as serializable here and are copied into clones; Unity does not
			// serialize dictionary fields, so its clones keep what the field initializer makes.
			if (t.IsGenericType && (t.GetGenericTypeDefinition() == typeof(List<>) || t.GetGenericTypeDefinition() == typeof(Dictionary<,>)))
				return t.GetGenericArguments().All(Serializable);
			return t.IsDefined(typeof(SerializableAttribute), false);
		}

		static object CopyValue(object value, Dictionary<object, object> map)
		{
			if (value == null) return null;
			Type t = value.GetType();
			if (value is Object o) return map.TryGetValue(o, out object mapped) ? mapped : o;
			if (t.IsPrimitive || t.IsEnum || value is string || t.IsValueType) return value;
			if (value is Array array)
			{
				Array copy = Array.CreateInstance(t.GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list)
			{
				IList copy = (IList)Activator.CreateInstance(t);
				foreach (object item in list) copy.Add(CopyValue(item, map));
				return copy;
			}
			if (value is IDictionary dict)
			{
				IDictionary copy = (IDictionary)Activator.CreateInstance(t);
				foreach (DictionaryEntry e in dict) copy[e.Key] = CopyValue(e.Value, map);
				return copy;
			}
			object instance = Activator.CreateInstance(t, true);
			CopyFields(value, instance, map);
			return instance;
		}
	}
}
