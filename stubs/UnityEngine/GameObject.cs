// Stand-in for the Unity engine (UnityEngine): GameObject - components, activity, tag and layer, Find, SendMessage.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>An object in the world: a Transform plus components.</summary>
	public sealed class GameObject : Object
	{
		internal readonly List<Component> mComponents = new List<Component>();
		internal bool mActiveSelf = true;
		internal bool mPrefab;
		internal bool mDontDestroy;
		private readonly Transform mTransform;

		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }

		public GameObject(string pName, params Type[] pComponents)
		{
			mName = pName;
			mTransform = (Transform)AddComponentInternal(typeof(Transform), false);
			EngineHost.sObjects.Add(this);
			foreach (Type t in pComponents) { AddComponent(t); }
		}

		public Transform transform { get { return mTransform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return mActiveSelf; } }
		/// <summary>Active itself and through all its parents; never for a prefab or a destroyed object.</summary>
		public bool activeInHierarchy { get { return !mPrefab && !mDestroyed && ActiveChain; } }
		internal bool ActiveChain
		{
			get { return mActiveSelf && (mTransform.mParent == null || mTransform.mParent.gameObject.ActiveChain); }
		}

		public void SetActive(bool pValue)
		{
			if (mActiveSelf == pValue) { return; }
			bool lWas = activeInHierarchy;
			mActiveSelf = pValue;
			if (lWas != activeInHierarchy) { EngineHost.ActiveChanged(this, !lWas); }
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		/// <summary>Adds a component; outside a scene build it wakes at once if the object is active.</summary>
		public Component AddComponent(Type pType)
		{
			Component lComp = AddComponentInternal(pType, true);
			return lComp;
		}

		internal Component AddComponentInternal(Type pType, bool pAwake)
		{
			Component lComp = (Component)Activator.CreateInstance(pType, true);
			lComp.mGameObject = this;
			lComp.mSeq = ++EngineHost.sSeq;
			mComponents.Add(lComp);
			if (pAwake && !EngineHost.sBuilding && activeInHierarchy) { EngineHost.AwakeComponent(lComp); }
			return lComp;
		}

		/// <summary>The first component assignable to T.</summary>
		public T GetComponent<T>()
		{
			foreach (Component c in mComponents) { if (!c.mDestroyed && c is T) { return (T)(object)c; } }
			return default(T);
		}

		public T[] GetComponents<T>()
		{
			var lList = new List<T>();
			foreach (Component c in mComponents) { if (!c.mDestroyed && c is T) { lList.Add((T)(object)c); } }
			return lList.ToArray();
		}

		public T[] GetComponentsInChildren<T>(bool pIncludeInactive = false)
		{
			var lList = new List<T>();
			CollectInChildren(this, pIncludeInactive, lList);
			return lList.ToArray();
		}

		private static void CollectInChildren<T>(GameObject pObject, bool pIncludeInactive, List<T> pList)
		{
			if (!pIncludeInactive && !pObject.ActiveChain) { return; }
			foreach (Component c in pObject.mComponents) { if (!c.mDestroyed && c is T) { pList.Add((T)(object)c); } }
			foreach (Transform lChild in pObject.mTransform.mChildren) { CollectInChildren(lChild.gameObject, pIncludeInactive, pList); }
		}

		/// <summary>The first T on this object or up its parents.</summary>
		public T GetComponentInParent<T>()
		{
			for (Transform t = mTransform; t != null; t = t.mParent)
			{
				T lFound = t.gameObject.GetComponent<T>();
				if (lFound != null) { return lFound; }
			}
			return default(T);
		}

		/// <summary>Calls the method pName on every MonoBehaviour of this (active) object.</summary>
		public void SendMessage(string pName) { Send(pName, false, null); }
		public void SendMessage(string pName, object pValue) { Send(pName, true, pValue); }

		private void Send(string pName, bool pHasArg, object pValue)
		{
			if (!activeInHierarchy) { return; }
			foreach (Component c in mComponents.ToArray())
			{
				if (c is MonoBehaviour && !c.mDestroyed)
				{
					if (pHasArg) { EngineHost.Call(c, pName, pValue); } else { EngineHost.Call(c, pName); }
				}
			}
		}

		/// <summary>The first active scene object named pName.</summary>
		public static GameObject Find(string pName)
		{
			foreach (GameObject g in EngineHost.sObjects) { if (g.activeInHierarchy && g.name == pName) { return g; } }
			return null;
		}
	}
}
