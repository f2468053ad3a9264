// Stand-in for the Unity engine (UnityEngine): the host API (EngineHost), the world, the frame loop and life cycle,
// Application, Time, Screen, Physics, Debug and LayerMask.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	/// <summary>What the host program drives: scenes, frames, prefabs and the log.</summary>
	public static class EngineHost
	{
		private class InvokeEntry { public MonoBehaviour Target; public string Method; public float Due; public float Rate; }

		/// <summary>Every line the engine prints.</summary>
		public static Action<string> Log = Console.WriteLine;

		internal static readonly List<GameObject> sObjects = new List<GameObject>();
		internal static readonly List<Object> sPendingDestroy = new List<Object>();
		internal static bool sBuilding;
		internal static long sSeq;
		internal static int sFrame;
		internal static int sPendingLevel = -1;
		private static readonly List<string> sSceneNames = new List<string>();
		private static readonly List<Action> sSceneBuilders = new List<Action>();
		private static readonly List<InvokeEntry> sInvokes = new List<InvokeEntry>();
		private static readonly List<Coroutine> sRoutines = new List<Coroutine>();
		private static readonly Dictionary<(Type, string, int), MethodInfo> sMethods = new Dictionary<(Type, string, int), MethodInfo>();

		/// <summary>Registers a scene; build order = order of calls.</summary>
		public static void AddScene(string pName, Action pBuilder) { sSceneNames.Add(pName); sSceneBuilders.Add(pBuilder); }

		/// <summary>Live scene objects (not prefabs, not destroyed), in creation order.</summary>
		public static List<GameObject> SceneObjects { get { return new List<GameObject>(sObjects); } }

		/// <summary>Takes the object and its children out of the scene: no life cycle, not found by Find or Raycast.</summary>
		public static GameObject MakePrefab(GameObject pObject)
		{
			Transform t = pObject.transform;
			if (!ReferenceEquals(t.mParent, null)) { t.mParent.mChildren.Remove(t); t.mParent = null; }
			MarkPrefab(pObject);
			return pObject;
		}

		private static void MarkPrefab(GameObject pObject)
		{
			pObject.mPrefab = true;
			sObjects.Remove(pObject);
			foreach (Transform c in pObject.transform.mChildren) { MarkPrefab(c.gameObject); }
		}

		/// <summary>Destroys every object (OnDestroy, so static events lose their listeners), then forgets scenes,
		/// invokes, coroutines, time, input and PlayerPrefs.</summary>
		public static void Reset()
		{
			foreach (GameObject g in sObjects.ToArray()) { DestroyTree(g); }
			sObjects.Clear(); sPendingDestroy.Clear(); sSceneNames.Clear(); sSceneBuilders.Clear();
			sInvokes.Clear(); sRoutines.Clear();
			sBuilding = false; sSeq = 0; sFrame = 0; sPendingLevel = -1;
			Time.Reset(); Input.Reset(); PlayerPrefs.Reset(); Random.Reseed(0);
			Application.loadedLevel = 0; Application.targetFrameRate = -1;
			Screen.width = 480; Screen.height = 800;
		}

		/// <summary>Runs one frame: Start/Update, due invokes, coroutine steps, then destroys and a pending level load.</summary>
		public static void Frame(float pDeltaTime = 1f / 60f)
		{
			sFrame++;
			Time.Advance(pDeltaTime);
			Input.BeginFrame();
			var lBehaviours = new List<MonoBehaviour>();
			foreach (GameObject g in sObjects.ToArray())
			{
				foreach (Component c in g.mComponents.ToArray()) { if (c is MonoBehaviour) { lBehaviours.Add((MonoBehaviour)c); } }
			}
			foreach (MonoBehaviour b in lBehaviours)
			{
				if (Runnable(b) && !b.mStarted) { b.mStarted = true; Call(b, "Start"); }
			}
			foreach (MonoBehaviour b in lBehaviours)
			{
				if (Runnable(b) && b.mStarted) { Call(b, "Update"); }
			}
			RunInvokes();
			foreach (Coroutine r in sRoutines.ToArray()) { if (r.mStartFrame < sFrame) { Step(r); } }
			sRoutines.RemoveAll(r => r.mDone);
			EndOfFrame();
		}

		private static bool Runnable(MonoBehaviour b) { return !b.IsGone && b.mAwoken && b.enabled && b.gameObject.activeInHierarchy; }

		// ---- life cycle ----

		internal static void AwakeComponent(Component c)
		{
			if (c.mAwoken || c.IsGone) { return; }
			c.mAwoken = true;
			Call(c, "Awake");
			SendEnable(c);
		}

		/// <summary>Wakes every not yet awakened component of an active object (outside builds).</summary>
		internal static void AwakeTree(GameObject pObject)
		{
			if (sBuilding || !pObject.activeInHierarchy) { return; }
			foreach (Component c in pObject.mComponents.ToArray()) { AwakeComponent(c); }
			foreach (Transform t in pObject.transform.mChildren.ToArray()) { AwakeTree(t.gameObject); }
		}

		/// <summary>An object became active (Awake or OnEnable) or inactive (OnDisable), with its children.</summary>
		internal static void ActiveChanged(GameObject pObject, bool pNowActive)
		{
			if (sBuilding) { return; }
			foreach (Component c in pObject.mComponents.ToArray())
			{
				if (!pNowActive) { SendDisable(c); }
				else if (!c.mAwoken) { AwakeComponent(c); }
				else { SendEnable(c); }
			}
			foreach (Transform t in pObject.transform.mChildren.ToArray())
			{
				if (t.gameObject.mActiveSelf) { ActiveChanged(t.gameObject, pNowActive); }
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (b.enabled) { SendEnable(b); } else { SendDisable(b); }
		}

		private static void SendEnable(Component c)
		{
			Behaviour b = c as Behaviour;
			if (ReferenceEquals(b, null) || b.mEnabledSent || !b.mAwoken || !b.enabled || !b.gameObject.activeInHierarchy || sBuilding) { return; }
			b.mEnabledSent = true;
			Call(b, "OnEnable");
		}

		private static void SendDisable(Component c)
		{
			if (!c.mEnabledSent) { return; }
			c.mEnabledSent = false;
			Call(c, "OnDisable");
		}

		/// <summary>Calls a message found by name on the runtime type, most derived first, public or not.</summary>
		internal static void Call(Component c, string pName, params object[] pArgs)
		{
			if (!(c is MonoBehaviour)) { return; }
			MethodInfo m = FindMethod(c.GetType(), pName, pArgs.Length);
			if (m == null) { return; }
			try { m.Invoke(c, m.GetParameters().Length == 0 ? null : pArgs); }
			catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
		}

		private static MethodInfo FindMethod(Type pType, string pName, int pArgCount)
		{
			var lKey = (pType, pName, pArgCount);
			MethodInfo lFound;
			if (sMethods.TryGetValue(lKey, out lFound)) { return lFound; }
			for (Type t = pType; t != null && lFound == null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo lNoArgs = null;
				bool lDeclared = false;
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != pName) { continue; }
					lDeclared = true;
					int n = m.GetParameters().Length;
					if (n == pArgCount) { lFound = m; }
					else if (n == 0) { lNoArgs = m; }
				}
				if (lDeclared && lFound == null) { lFound = lNoArgs; break; }
			}
			sMethods[lKey] = lFound;
			return lFound;
		}

		// ---- Invoke and coroutines ----

		internal static void AddInvoke(MonoBehaviour b, string pMethod, float pTime, float pRate)
		{
			sInvokes.Add(new InvokeEntry { Target = b, Method = pMethod, Due = Time.time + pTime, Rate = pRate });
		}

		internal static void CancelInvokes(MonoBehaviour b, string pMethod)
		{
			sInvokes.RemoveAll(e => ReferenceEquals(e.Target, b) && (pMethod == null || e.Method == pMethod));
		}

		private static void RunInvokes()
		{
			foreach (InvokeEntry e in sInvokes.ToArray())
			{
				if (!sInvokes.Contains(e)) { continue; }
				if (e.Target.IsGone) { sInvokes.Remove(e); continue; }
				if (Time.time + 1e-4f < e.Due) { continue; }
				if (e.Rate < 0f) { sInvokes.Remove(e); }
				else { e.Due += Math.Max(e.Rate, 1e-4f); }
				MethodInfo m = FindMethod(e.Target.GetType(), e.Method, 0);
				if (m == null) { Print("Trying to Invoke method: " + e.Target.GetType().Name + "." + e.Method + " couldn't be called."); continue; }
				Call(e.Target, e.Method);
			}
		}

		internal static Coroutine StartRoutine(MonoBehaviour b, IEnumerator pBody)
		{
			Coroutine r = new Coroutine { mOwner = b, mBody = pBody, mStartFrame = sFrame };
			sRoutines.Add(r);
			Step(r);
			return r;
		}

		private static void Step(Coroutine r)
		{
			if (r.mDone) { return; }
			if (r.mOwner.IsGone || !r.mOwner.gameObject.activeInHierarchy) { r.mDone = true; return; }
			Coroutine lWait = r.mBody.Current as Coroutine;
			if (lWait != null && !lWait.mDone) { return; }
			if (!r.mBody.MoveNext()) { r.mDone = true; }
		}

		// ---- end of frame: destroys and level loads ----

		/// <summary>The host's contacts (OnCollisionEnter, OnTriggerEnter) make a physics step, which runs before the
		/// frame's Updates: the Destroy calls made in it take effect when it ends.</summary>
		public static void EndPhysicsStep()
		{
			while (sPendingDestroy.Count > 0)
			{
				Object[] lList = sPendingDestroy.ToArray();
				sPendingDestroy.Clear();
				foreach (Object o in lList) { DestroyNow(o); }
			}
		}

		private static void EndOfFrame()
		{
			EndPhysicsStep();
			if (sPendingLevel >= 0)
			{
				int lLevel = sPendingLevel;
				sPendingLevel = -1;
				LoadNow(lLevel);
			}
		}

		private static void DestroyNow(Object o)
		{
			if (o.mDestroyed) { return; }
			if (o is Transform) { o = ((Transform)o).gameObject; }
			GameObject g = o as GameObject;
			if (ReferenceEquals(g, null))
			{
				Component c = o as Component;
				if (!ReferenceEquals(c, null)) { RemoveComponent(c); c.mGameObject.mComponents.Remove(c); }
				o.mDestroyed = true;
				return;
			}
			Transform t = g.transform;
			if (!ReferenceEquals(t.mParent, null)) { t.mParent.mChildren.Remove(t); t.mParent = null; }
			DestroyTree(g);
		}

		private static void DestroyTree(GameObject g)
		{
			if (g.mDestroyed) { return; }
			foreach (Component c in g.mComponents.ToArray()) { RemoveComponent(c); }
			g.mDestroyed = true;
			sObjects.Remove(g);
			foreach (Transform t in g.transform.mChildren.ToArray()) { DestroyTree(t.gameObject); }
		}

		private static void RemoveComponent(Component c)
		{
			if (c.mDestroyed) { return; }
			SendDisable(c);
			if (c.mAwoken) { Call(c, "OnDestroy"); }
			c.mDestroyed = true;
		}

		internal static void RequestLevel(int pIndex)
		{
			if (pIndex < 0 || pIndex >= sSceneNames.Count) { Print("Level " + pIndex + " couldn't be loaded: no such scene."); return; }
			sPendingLevel = pIndex;
		}

		internal static void RequestLevel(string pName)
		{
			int i = sSceneNames.IndexOf(pName);
			if (i < 0) { Print("Level '" + pName + "' couldn't be loaded: no such scene."); return; }
			sPendingLevel = i;
		}


		/// <summary>Destroys every scene object not kept by DontDestroyOnLoad, builds the scene, then wakes it.</summary>
		private static void LoadNow(int pLevel)
		{
			Print("[scene] " + sSceneNames[pLevel]);
			foreach (GameObject g in sObjects.ToArray())
			{
				if (ReferenceEquals(g.transform.mParent, null) && !g.mDontDestroy) { DestroyNow(g); }
			}
			Application.loadedLevel = pLevel;
			sBuilding = true;
			try { sSceneBuilders[pLevel](); }
			finally { sBuilding = false; }
			var lComponents = new List<Component>();
			foreach (GameObject g in sObjects)
			{
				if (g.activeInHierarchy) { foreach (Component c in g.mComponents) { if (!c.mAwoken) { lComponents.Add(c); } } }
			}
			lComponents.Sort((a, b) => a.mSeq.CompareTo(b.mSeq));
			foreach (Component c in lComponents) { if (c.gameObject.activeInHierarchy) { AwakeComponent(c); } }
		}

		internal static void Print(string pLine) { if (Log != null) { Log(pLine); } }
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static int targetFrameRate = -1;
		/// <summary>Loads the scene at the end of the frame.</summary>
		public static void LoadLevel(int pIndex) { EngineHost.RequestLevel(pIndex); }
		public static void LoadLevel(string pName) { EngineHost.RequestLevel(pName); }
		/// <summary>Prints "[url] ADDRESS".</summary>
		public static void OpenURL(string pUrl) { EngineHost.Print("[url] " + pUrl); }
	}

	/// <summary>Game time, advanced by EngineHost.Frame (time and deltaTime scaled by timeScale).</summary>
	public static class Time
	{
		public static float timeScale = 1f;
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float realtimeSinceStartup { get; private set; }

		internal static void Advance(float pDelta)
		{
			deltaTime = pDelta * timeScale;
			time += deltaTime;
			realtimeSinceStartup += pDelta;
		}

		internal static void Reset() { timeScale = 1f; time = 0f; deltaTime = 0f; realtimeSinceStartup = 0f; }
	}

	/// <summary>The virtual screen in pixels.</summary>
	public static class Screen
	{
		public static int width = 480;
		public static int height = 800;
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		/// <summary>The nearest enabled collider on an active scene object hit by the ray; each collider is a box at its
		/// transform's position sized by its lossy scale.</summary>
		public static bool Raycast(Ray pRay, out RaycastHit pHit)
		{
			pHit = new RaycastHit();
			float lBest = float.MaxValue;
			foreach (GameObject g in EngineHost.sObjects)
			{
				if (!g.activeInHierarchy) { continue; }
				foreach (Component c in g.mComponents)
				{
					Collider lCol = c as Collider;
					if (ReferenceEquals(lCol, null) || lCol.mDestroyed || !lCol.enabled) { continue; }
					float d;
					if (HitBox(pRay, g.transform.position, g.transform.lossyScale, out d) && d < lBest)
					{
						lBest = d;
						pHit = new RaycastHit { collider = lCol, distance = d, point = pRay.GetPoint(d) };
					}
				}
			}
			return lBest < float.MaxValue;
		}

		private static bool HitBox(Ray pRay, Vector3 pCenter, Vector3 pSize, out float pDist)
		{
			float lNear = float.MinValue, lFar = float.MaxValue;
			pDist = 0f;
			for (int i = 0; i < 3; i++)
			{
				float o = i == 0 ? pRay.origin.x : (i == 1 ? pRay.origin.y : pRay.origin.z);
				float d = i == 0 ? pRay.direction.x : (i == 1 ? pRay.direction.y : pRay.direction.z);
				float c = i == 0 ? pCenter.x : (i == 1 ? pCenter.y : pCenter.z);
				float h = Math.Abs(i == 0 ? pSize.x : (i == 1 ? pSize.y : pSize.z)) * 0.5f;
				if (Math.Abs(d) < 1e-9f)
				{
					if (o < c - h || o > c + h) { return false; }
					continue;
				}
				float t1 = (c - h - o) / d, t2 = (c + h - o) / d;
				lNear = Math.Max(lNear, Math.Min(t1, t2));
				lFar = Math.Min(lFar, Math.Max(t1, t2));
			}
			if (lNear > lFar || lNear < 0f) { return false; } // a ray from inside a box misses it, as Unity's
			pDist = lNear;
			return true;
		}
	}

	public static class Debug
	{
		public static void Log(object pMessage)
		{
			EngineHost.Print(pMessage == null ? "Null" : Convert.ToString(pMessage, CultureInfo.InvariantCulture));
		}
	}

	public static class LayerMask
	{
		/// <summary>"Default" is 0, "Hide" is 8; other names are -1.</summary>
		public static int NameToLayer(string pName) { return pName == "Default" ? 0 : (pName == "Hide" ? 8 : -1); }
	}
}
