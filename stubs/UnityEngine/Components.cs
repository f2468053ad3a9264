// Stand-in for the Unity engine (UnityEngine): Component, Behaviour, MonoBehaviour (Invoke, coroutines) and the built-in components.
using System.Collections;

namespace UnityEngine
{
	/// <summary>A part of a GameObject.</summary>
	public class Component : Object
	{
		internal GameObject mGameObject;
		internal long mSeq;
		internal bool mAwoken;
		internal bool mEnabledSent; // OnEnable sent and OnDisable not yet

		public GameObject gameObject { get { return mGameObject; } }
		public Transform transform { get { return mGameObject.transform; } }
		public override string name { get { return mGameObject.name; } set { mGameObject.name = value; } }
		public string tag { get { return mGameObject.tag; } set { mGameObject.tag = value; } }
		internal override bool IsGone { get { return mDestroyed || ReferenceEquals(mGameObject, null) || mGameObject.mDestroyed; } }

		public T GetComponent<T>() { return mGameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return mGameObject.GetComponents<T>(); }
		public T[] GetComponentsInChildren<T>(bool pIncludeInactive = false) { return mGameObject.GetComponentsInChildren<T>(pIncludeInactive); }
		public T GetComponentInParent<T>() { return mGameObject.GetComponentInParent<T>(); }
		public void SendMessage(string pName) { mGameObject.SendMessage(pName); }
		public void SendMessage(string pName, object pValue) { mGameObject.SendMessage(pName, pValue); }
	}

	/// <summary>A component that can be enabled and disabled (OnEnable / OnDisable).</summary>
	public class Behaviour : Component
	{
		internal bool mEnabled = true;
		public bool enabled
		{
			get { return mEnabled; }
			set { if (mEnabled != value) { mEnabled = value; EngineHost.EnabledChanged(this); } }
		}
	}

	/// <summary>Base of the game's scripts: messages, Invoke and coroutines.</summary>
	public class MonoBehaviour : Behaviour
	{
		internal bool mStarted;
		public static void print(object pMessage) { Debug.Log(pMessage); }
		public void Invoke(string pMethod, float pTime) { EngineHost.AddInvoke(this, pMethod, pTime, -1f); }
		public void InvokeRepeating(string pMethod, float pTime, float pRate) { EngineHost.AddInvoke(this, pMethod, pTime, pRate); }
		public void CancelInvoke() { EngineHost.CancelInvokes(this, null); }
		public void CancelInvoke(string pMethod) { EngineHost.CancelInvokes(this, pMethod); }
		/// <summary>Runs the routine to its first yield now, then one step a frame.</summary>
		public Coroutine StartCoroutine(IEnumerator pRoutine) { return EngineHost.StartRoutine(this, pRoutine); }
	}

	public class YieldInstruction { }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	/// <summary>A running coroutine; yielding it waits for it to finish.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour mOwner;
		internal IEnumerator mBody;
		internal int mStartFrame;
		internal bool mDone;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;

		/// <summary>The enabled camera on the first active object tagged "MainCamera".</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject g in EngineHost.sObjects)
				{
					if (!g.activeInHierarchy || g.tag != "MainCamera") { continue; }
					Camera c = g.GetComponent<Camera>();
					if (c != null && c.enabled) { return c; }
				}
				return null;
			}
		}

		private float TanHalf { get { return Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }
		private float Aspect { get { return (float)Screen.width / Screen.height; } }

		/// <summary>A ray from the camera's position through the screen point (pixels).</summary>
		public Ray ScreenPointToRay(Vector3 pPoint)
		{
			float lX = (pPoint.x / Screen.width * 2f - 1f) * TanHalf * Aspect;
			float lY = (pPoint.y / Screen.height * 2f - 1f) * TanHalf;
			return new Ray(transform.position, transform.rotation * new Vector3(lX, lY, 1f));
		}

		/// <summary>Screen pixels of a world point; z is its depth in front of the camera.</summary>
		public Vector3 WorldToScreenPoint(Vector3 pPoint)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (pPoint - transform.position);
			if (l.z == 0f) { return new Vector3(0, 0, 0); }
			float lX = (l.x / (l.z * TanHalf * Aspect) + 1f) * 0.5f * Screen.width;
			float lY = (l.y / (l.z * TanHalf) + 1f) * 0.5f * Screen.height;
			return new Vector3(lX, lY, l.z);
		}
	}

	/// <summary>Keeps a velocity; AddForce is one 0.02 s physics step of the force. No motion is integrated.</summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool useGravity = true;
		public bool isKinematic;
		public float mass = 1f;
		public void AddForce(Vector3 pForce) { velocity = velocity + pForce / mass * 0.02f; }
	}

	/// <summary>An axis-aligned box at its transform's position, sized by its lossy scale (for Physics.Raycast).</summary>
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public class BoxCollider : Collider { }

	/// <summary>A contact the host reports (OnCollisionEnter).</summary>
	public class Collision
	{
		public Collider collider;
		public Collision(Collider pCollider) { collider = pCollider; }
		public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public class AudioClip : Object
	{
		public float length;
		public AudioClip(string pName, float pLength) { mName = pName; length = pLength; }
	}

	/// <summary>Keeps a clip, volume, loop and whether it plays; makes no sound.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		private bool mPlaying;
		public bool isPlaying { get { return mPlaying; } }
		public void Play() { mPlaying = true; }
		public void Pause() { mPlaying = false; }
		/// <summary>Prints "[sound] CLIPNAME".</summary>
		public static void PlayClipAtPoint(AudioClip pClip, Vector3 pPosition, float pVolume = 1f)
		{
			EngineHost.Print("[sound] " + (IsNull(pClip) ? "null" : pClip.name));
		}
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int pWidth, int pHeight) { width = pWidth; height = pHeight; }
	}

	public class Material : Object
	{
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
	}

	public class MeshRenderer : Renderer { }

	/// <summary>A screen image: its transform's position is the viewport point, pixelInset the pixel rectangle around it.</summary>
	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Rect pixelInset;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);

		/// <summary>True when the screen point (pixels) lies in the texture's rectangle.</summary>
		public bool HitTest(Vector3 pScreenPoint)
		{
			Vector3 p = transform.position;
			Rect r = new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
			return r.Contains(pScreenPoint);
		}
	}

	public class GUIText : Behaviour
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class TextMesh : Component
	{
		public string text = "";
	}
}
