// Stand-in for the Unity engine (UnityEngine): Object - names, destroyed-equals-null, Destroy, Instantiate (cloning).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>Marks a private field that Instantiate copies, as Unity's serializer does.</summary>
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	/// <summary>Base of every engine object. A destroyed object compares equal to null.</summary>
	public class Object
	{
		internal string mName = "";
		internal bool mDestroyed;

		public virtual string name { get { return mName; } set { mName = value; } }

		/// <summary>True once destroyed (or, for a component, once its object is).</summary>
		internal virtual bool IsGone { get { return mDestroyed; } }

		internal static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.IsGone; }

		public static bool operator ==(Object a, Object b)
		{
			bool lANull = IsNull(a), lBNull = IsNull(b);
			if (lANull || lBNull) { return lANull && lBNull; }
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		/// <summary>
		/// Uses reference equality only, so a destroyed object is not Equals(null) here. In Unity,
		/// Equals treats a destroyed object as equal to null, as == does.
		/// </summary>
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		/// <summary>Destroys the object at the end of the frame (a GameObject with its children).</summary>
		public static void Destroy(Object pObject)
		{
			if (!IsNull(pObject) && !EngineHost.sPendingDestroy.Contains(pObject)) { EngineHost.sPendingDestroy.Add(pObject); }
		}

		/// <summary>Keeps the object's root (and its children) through Application.LoadLevel.</summary>
		public static void DontDestroyOnLoad(Object pObject)
		{
			GameObject lObject = pObject as GameObject;
			if (ReferenceEquals(lObject, null) && pObject is Component) { lObject = ((Component)pObject).gameObject; }
			// A child's root is marked instead of the child. Unity keeps only root objects and
			// just warns when it is given a child.
			if (!ReferenceEquals(lObject, null)) { lObject.transform.root.gameObject.mDontDestroy = true; }
		}

		public static Object Instantiate(Object pOriginal) { return Clone(pOriginal, false, Vector3.zero, Quaternion.identity); }
		public static Object Instantiate(Object pOriginal, Vector3 pPosition, Quaternion pRotation) { return Clone(pOriginal, true, pPosition, pRotation); }
		public static T Instantiate<T>(T pOriginal) where T : Object { return (T)Clone(pOriginal, false, Vector3.zero, Quaternion.identity); }
		public static T Instantiate<T>(T pOriginal, Vector3 pPosition, Quaternion pRotation) where T : Object { return (T)Clone(pOriginal, true, pPosition, pRotation); }

		// ---- cloning ----

		private static Object Clone(Object pOriginal, bool pPlaced, Vector3 pPosition, Quaternion pRotation)
		{
			if (IsNull(pOriginal)) { throw new ArgumentException("The Object you want to instantiate is null."); }
			GameObject lRoot = pOriginal as GameObject;
			if (ReferenceEquals(lRoot, null) && pOriginal is Component) { lRoot = ((Component)pOriginal).gameObject; }
			if (ReferenceEquals(lRoot, null))
			{
				// A plain asset (material, texture, clip): a shallow copy.
				Object lCopy = (Object)pOriginal.MemberwiseClone();
				lCopy.mName = pOriginal.name + "(Clone)";
				return lCopy;
			}
			var lMap = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject lClone = CloneTree(lRoot, null, lMap);
			foreach (KeyValuePair<object, object> lPair in lMap)
			{
				if (lPair.Key is Component && !(lPair.Key is Transform)) { CopyFields(lPair.Key, lPair.Value, lMap, 0); }
			}
			lClone.mName = lRoot.name + "(Clone)";
			lClone.transform.position = pPlaced ? pPosition : lRoot.transform.position;
			lClone.transform.rotation = pPlaced ? pRotation : lRoot.transform.rotation;
			EngineHost.AwakeTree(lClone);
			return (Object)lMap[pOriginal];
		}

		private static GameObject CloneTree(GameObject pSource, Transform pParent, Dictionary<object, object> pMap)
		{
			GameObject lNew = new GameObject(pSource.name);
			lNew.tag = pSource.tag;
			lNew.layer = pSource.layer;
			lNew.mActiveSelf = pSource.mActiveSelf;
			pMap[pSource] = lNew;
			Transform lSrcT = pSource.transform, lNewT = lNew.transform;
			pMap[lSrcT] = lNewT;
			lNewT.localPosition = lSrcT.localPosition;
			lNewT.localRotation = lSrcT.localRotation;
			lNewT.localScale = lSrcT.localScale;
			if (pParent != null) { lNewT.mParent = pParent; pParent.mChildren.Add(lNewT); }
			foreach (Component lComp in pSource.mComponents)
			{
				if (lComp is Transform) { continue; }
				Component lCopy = lNew.AddComponentInternal(lComp.GetType(), false);
				if (lComp is Behaviour) { ((Behaviour)lCopy).mEnabled = ((Behaviour)lComp).mEnabled; }
				pMap[lComp] = lCopy;
			}
			foreach (Transform lChild in lSrcT.mChildren) { CloneTree(lChild.gameObject, lNewT, pMap); }
			return lNew;
		}

		/// <summary>Copies the serialized fields (public or [SerializeField], inherited too), remapping references.</summary>
		private static void CopyFields(object pFrom, object pTo, Dictionary<object, object> pMap, int pDepth)
		{
			for (Type t = pFrom.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour)
				&& t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false))) { continue; }
					object lValue;
					if (CopyValue(f.GetValue(pFrom), f.FieldType, pMap, pDepth, out lValue)) { f.SetValue(pTo, lValue); }
				}
			}
		}

		private static bool IsPlainSerializable(Type t)
		{
			return t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !t.IsGenericType && !t.IsAbstract
				&& !typeof(Delegate).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly;
		}

		/// <summary>False when Unity would not serialize the value (the clone keeps its default).</summary>
		private static bool CopyValue(object pValue, Type pType, Dictionary<object, object> pMap, int pDepth, out object pResult)
		{
			pResult = pValue;
			if (pType.IsValueType || pType == typeof(string)) { return true; }
			if (typeof(Object).IsAssignableFrom(pType))
			{
				object lMapped;
				if (pValue != null && pMap.TryGetValue(pValue, out lMapped)) { pResult = lMapped; }
				return true;
			}
			bool lIsList = pType.IsGenericType && pType.GetGenericTypeDefinition() == typeof(List<>);
			Type lElement = pType.IsArray ? pType.GetElementType() : (lIsList ? pType.GetGenericArguments()[0] : null);
			if (lElement == null && !IsPlainSerializable(pType)) { return false; }
			// A null array, list or serializable-class value stays null in the clone. Unity's
			// serializer does not keep null for these and gives an empty array, an empty list or a
			// new instance.
			if (pValue == null || pDepth > 10) { return true; }
			if (lElement != null)
			{
				IList lSource = (IList)pValue;
				IList lCopy = pType.IsArray ? (IList)Array.CreateInstance(lElement, lSource.Count) : (IList)Activator.CreateInstance(pType);
				for (int i = 0; i < lSource.Count; i++)
				{
					object lItem;
					if (!CopyValue(lSource[i], lElement, pMap, pDepth + 1, out lItem)) { return false; }
					if (pType.IsArray) { lCopy[i] = lItem; } else { lCopy.Add(lItem); }
				}
				pResult = lCopy;
				return true;
			}
			object lObject = Activator.CreateInstance(pValue.GetType(), true);
			CopyFields(pValue, lObject, pMap, pDepth + 1);
			pResult = lObject;
			return true;
		}
	}
}
