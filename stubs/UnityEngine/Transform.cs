// Stand-in for the Unity engine (UnityEngine): Transform - parent and children, local and world placement.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space { World, Self }

	/// <summary>Position, rotation and scale relative to the parent; enumerates its children.</summary>
	public class Transform : Component, IEnumerable
	{
		internal Transform mParent;
		internal readonly List<Transform> mChildren = new List<Transform>();

		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get { return mParent; } set { SetParent(value, true); } }
		public Transform root { get { return ReferenceEquals(mParent, null) ? this : mParent.root; } }
		public Transform GetChild(int pIndex) { return mChildren[pIndex]; }
		public IEnumerator GetEnumerator() { return new List<Transform>(mChildren).GetEnumerator(); }

		/// <summary>Re-parents; with pWorldPositionStays the world placement is kept.</summary>
		public void SetParent(Transform pParent, bool pWorldPositionStays = true)
		{
			Vector3 lPos = position, lScale = lossyScale;
			Quaternion lRot = rotation;
			bool lWasActive = gameObject.activeInHierarchy;
			// Nothing here stops a transform from being parented under itself or one of its own
			// children, which Unity refuses with an error.
			if (!ReferenceEquals(mParent, null)) { mParent.mChildren.Remove(this); }
			mParent = pParent;
			if (!ReferenceEquals(pParent, null)) { pParent.mChildren.Add(this); }
			if (pWorldPositionStays)
			{
				position = lPos;
				rotation = lRot;
				Vector3 lParentScale = ReferenceEquals(pParent, null) ? Vector3.one : pParent.lossyScale;
				localScale = new Vector3(Div(lScale.x, lParentScale.x), Div(lScale.y, lParentScale.y), Div(lScale.z, lParentScale.z));
			}
			if (lWasActive != gameObject.activeInHierarchy) { EngineHost.ActiveChanged(gameObject, !lWasActive); }
		}

		private static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

		public Vector3 position
		{
			get { return ReferenceEquals(mParent, null) ? localPosition : mParent.TransformPoint(localPosition); }
			set { localPosition = ReferenceEquals(mParent, null) ? value : mParent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return ReferenceEquals(mParent, null) ? localRotation : mParent.rotation * localRotation; }
			set { localRotation = ReferenceEquals(mParent, null) ? value : Quaternion.Inverse(mParent.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

		/// <summary>World scale (parent scales multiplied, rotation ignored).</summary>
		public Vector3 lossyScale
		{
			get { return ReferenceEquals(mParent, null) ? localScale : Vector3.Scale(mParent.lossyScale, localScale); }
		}

		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = localRotation * Vector3.Scale(localScale, p) + localPosition;
			return ReferenceEquals(mParent, null) ? v : mParent.TransformPoint(v);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 v = ReferenceEquals(mParent, null) ? p : mParent.InverseTransformPoint(p);
			v = Quaternion.Inverse(localRotation) * (v - localPosition);
			return new Vector3(Div(v.x, localScale.x), Div(v.y, localScale.y), Div(v.z, localScale.z));
		}

		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

		public void Rotate(Vector3 pEulers, Space pRelativeTo = Space.Self)
		{
			if (pRelativeTo == Space.Self) { localRotation = localRotation * Quaternion.Euler(pEulers); }
			else { rotation = Quaternion.Euler(pEulers) * rotation; }
		}

		public void Rotate(float pX, float pY, float pZ, Space pRelativeTo = Space.Self) { Rotate(new Vector3(pX, pY, pZ), pRelativeTo); }

		public void Translate(Vector3 pTranslation, Space pRelativeTo = Space.Self)
		{
			position = position + (pRelativeTo == Space.Self ? TransformDirection(pTranslation) : pTranslation);
		}

		public void Translate(float pX, float pY, float pZ, Space pRelativeTo = Space.Self) { Translate(new Vector3(pX, pY, pZ), pRelativeTo); }
	}
}
