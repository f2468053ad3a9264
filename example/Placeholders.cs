// The host's part (what Unity's editor would hold): helpers that make objects, screen items and blank placeholders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds scene objects and screen items the way the editor would have them, sets fields by name,
/// and fills every field still empty with a blank placeholder named after the field (art is blank).
/// </summary>
public static class Rig
{
	/// <summary>GUITextures get 20x20 px cells on a 24 px grid, row by row from the top of the 480x800 screen.</summary>
	public const int Columns = 20, Cell = 24, Inset = 20, TopRow = 788, LowestRow = 452;

	private const BindingFlags FIELDS = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
	private static int miSlot;

	/// <summary>A scene build starts: the grid is free again.</summary>
	public static void BeginScene() { miSlot = 0; }

	public static GameObject Obj(string pName, Transform pParent = null)
	{
		GameObject lObject = new GameObject(pName);
		if (pParent != null) { lObject.transform.parent = pParent; }
		return lObject;
	}

	public static GameObject Obj(string pName, Vector3 pPosition, Vector3 pScale, Transform pParent = null)
	{
		GameObject lObject = Obj(pName, pParent);
		lObject.transform.position = pPosition;
		lObject.transform.localScale = pScale;
		return lObject;
	}

	/// <summary>A box collider (the physics stand-in sizes it by the object's scale), with a tag unless null.</summary>
	public static Collider Box(GameObject pObject, bool pTrigger, string pTag = null)
	{
		Collider lCollider = pObject.AddComponent<BoxCollider>();
		lCollider.isTrigger = pTrigger;
		if (pTag != null) { pObject.tag = pTag; }
		return lCollider;
	}

	/// <summary>A renderer with its material (as Unity's renderer.material always has one), a new one unless given.</summary>
	public static Renderer Look(GameObject pObject, Material pMaterial = null)
	{
		Renderer lRenderer = pObject.AddComponent<MeshRenderer>();
		lRenderer.material = pMaterial != null ? pMaterial : new Material() { name = pObject.name };
		return lRenderer;
	}

	/// <summary>Takes a finished object out of the scene as a prefab, its empty fields filled first.</summary>
	public static GameObject Prefab(GameObject pRoot)
	{
		foreach (Component lComponent in pRoot.GetComponentsInChildren<Component>(true)) { Fill(lComponent); }
		return EngineHost.MakePrefab(pRoot);
	}

	// ---- screen items ----

	/// <summary>A GUITexture on the next free grid cell (a place of its own, so a tap hits only it).</summary>
	public static GUITexture Tex(GameObject pRoot, string pName, params string[] pFields)
	{
		GameObject lObject = Obj(pName, pRoot.transform);
		GUITexture lTexture = lObject.AddComponent<GUITexture>();
		lTexture.texture = new Texture2D(Inset, Inset) { name = pName };
		Place(lTexture);
		SetFields(pRoot, lObject, pFields);
		return lTexture;
	}

	/// <summary>A button: GUITexture + GUIItemButton named as the code compares item.name, pulsing when asked.</summary>
	public static GameObject Btn(GameObject pRoot, string pName, bool pPulse, params string[] pFields)
	{
		GameObject lObject = Tex(pRoot, pName).gameObject;
		lObject.AddComponent<GUIItemButton>();
		if (pPulse) { lObject.AddComponent<PostEntryScale>(); }
		SetFields(pRoot, lObject, pFields);
		return lObject;
	}

	public static GameObject Btn(GameObject pRoot, string pName, params string[] pFields) { return Btn(pRoot, pName, false, pFields); }

	/// <summary>Several plain buttons.</summary>
	public static void Btns(GameObject pRoot, params string[] pNames)
	{
		foreach (string lName in pNames) { Btn(pRoot, lName); }
	}

	/// <summary>A label (GUIText) under pParent, named after its field without the underscore.</summary>
	public static GUIText Text(GameObject pRoot, string pField, string pText = "", Transform pParent = null)
	{
		GameObject lObject = Obj(pField.TrimStart('_'), pParent != null ? pParent : pRoot.transform);
		GUIText lText = lObject.AddComponent<GUIText>();
		lText.text = pText;
		SetFields(pRoot, lObject, pField);
		return lText;
	}

	/// <summary>A title (_Title/_TitleBg): a plain GUIItem with an entry animation ending on its own place, the same with and without ads.</summary>
	public static void Title(GameObject pRoot, string pField)
	{
		GUITexture lTexture = Tex(pRoot, pField.TrimStart('_'), pField);
		lTexture.gameObject.AddComponent<GUIItem>();
		MenuItemEntryAnim lAnim = lTexture.gameObject.AddComponent<MenuItemEntryAnim>();
		lAnim._EndPos = lTexture.transform.position;
		SetFields(pRoot, lAnim._EndPos, pField + "PositionWithAds", pField + "PositionWithoutAds");
	}

	private static void Place(GUITexture pTexture)
	{
		int liRow = miSlot / Columns, liColumn = miSlot % Columns;
		miSlot++;
		float lfY = TopRow - Cell * liRow;
		if (lfY < LowestRow) { Debug.Log("Rig: the GUI grid is full, GUITextures overlap"); }
		pTexture.transform.position = new Vector3((Cell / 2f + Cell * liColumn) / Screen.width, lfY / Screen.height, 0f);
		pTexture.pixelInset = new Rect(-Inset / 2f, -Inset / 2f, Inset, Inset);
	}

	// ---- fields by name ----

	/// <summary>Sets each named field that pRoot's screen component has (a GameObject becomes the field's component type).</summary>
	public static void SetFields(GameObject pRoot, object pValue, params string[] pFields)
	{
		if (pFields.Length == 0) { return; }
		MonoBehaviour lScreen = pRoot.GetComponent<GUIItemsManager>();
		if (lScreen == null) { return; }
		foreach (string lField in pFields)
		{
			if (Field(lScreen.GetType(), lField) != null) { Set(lScreen, lField, pValue); }
		}
	}

	/// <summary>Sets a field (public or serialized) by name; a GameObject is converted to the field's type.</summary>
	public static void Set(object pTarget, string pField, object pValue)
	{
		FieldInfo lField = Field(pTarget.GetType(), pField);
		if (lField == null) { throw new ArgumentException(pTarget.GetType().Name + " has no field " + pField); }
		GameObject lObject = pValue as GameObject;
		if (lObject != null && lField.FieldType != typeof(GameObject)) { pValue = As(lObject, lField.FieldType); }
		lField.SetValue(pTarget, pValue);
	}

	private static FieldInfo Field(Type pType, string pName)
	{
		for (Type lType = pType; lType != null; lType = lType.BaseType)
		{
			FieldInfo lField = lType.GetField(pName, FIELDS | BindingFlags.DeclaredOnly);
			if (lField != null) { return lField; }
		}
		return null;
	}

	private static object As(GameObject pObject, Type pType)
	{
		if (pType == typeof(Transform)) { return pObject.transform; }
		foreach (Component lComponent in pObject.GetComponents<Component>())
		{
			if (pType.IsInstanceOfType(lComponent)) { return lComponent; }
		}
		throw new ArgumentException(pObject.name + " has no " + pType.Name);
	}

	// ---- placeholders ----

	/// <summary>
	/// Fills the game component's still-empty serialized object fields with blank placeholders named after the
	/// field: textures, materials, clips, or an inactive child with the engine component; null arrays become empty.
	/// Fields typed as game scripts are left to the rig.
	/// </summary>
	public static void Fill(Component pComponent)
	{
		if (pComponent == null || pComponent.GetType().Assembly == typeof(GameObject).Assembly) { return; }
		for (Type lType = pComponent.GetType(); lType != typeof(MonoBehaviour) && lType != null; lType = lType.BaseType)
		{
			foreach (FieldInfo lField in lType.GetFields(FIELDS | BindingFlags.DeclaredOnly))
			{
				if (!lField.IsPublic && !lField.IsDefined(typeof(SerializeField), false)) { continue; }
				Type lFieldType = lField.FieldType;
				object lValue = lField.GetValue(pComponent);
				if (lFieldType.IsArray)
				{
					if (lValue == null) { lField.SetValue(pComponent, Array.CreateInstance(lFieldType.GetElementType(), 0)); }
					continue;
				}
				if (!typeof(UnityEngine.Object).IsAssignableFrom(lFieldType) || (lValue as UnityEngine.Object) != null) { continue; }
				object lBlank = Blank(lFieldType, lField.Name, pComponent.gameObject);
				if (lBlank != null) { lField.SetValue(pComponent, lBlank); }
			}
		}
	}

	private static object Blank(Type pType, string pName, GameObject pOwner)
	{
		if (pType == typeof(Texture2D) || pType == typeof(Texture)) { return new Texture2D(2, 2) { name = pName }; }
		if (pType == typeof(Material)) { return new Material() { name = pName }; }
		if (pType == typeof(AudioClip)) { return new AudioClip(pName, 1f); }
		bool lbEngineComponent = typeof(Component).IsAssignableFrom(pType) && pType.Assembly == typeof(GameObject).Assembly && !pType.IsAbstract;
		if (pType != typeof(GameObject) && pType != typeof(Transform) && !lbEngineComponent) { return null; }
		GameObject lChild = Obj(pName, pOwner.transform);
		lChild.SetActive(false);
		if (pType == typeof(GameObject)) { return lChild; }
		if (pType == typeof(Transform)) { return lChild.transform; }
		Component lComponent = (Component)typeof(GameObject).GetMethod("AddComponent", Type.EmptyTypes).MakeGenericMethod(pType).Invoke(lChild, null);
		if (lComponent is GUITexture) { Place((GUITexture)lComponent); }
		return lComponent;
	}

	/// <summary>Fills the empty fields of every game component in the scene built so far.</summary>
	public static void FillScene()
	{
		foreach (GameObject lObject in new List<GameObject>(EngineHost.SceneObjects))
		{
			foreach (Component lComponent in lObject.GetComponents<Component>()) { Fill(lComponent); }
		}
	}

	/// <summary>
	/// A fresh start as a new process would have it: the game's static fields back to their defaults
	/// (instances and events null, lists emptied, flags and counts 0).
	/// </summary>
	public static void ResetGameStatics()
	{
		foreach (Type lType in typeof(GameManager).Assembly.GetTypes())
		{
			if (lType.IsGenericTypeDefinition) { continue; }
			foreach (FieldInfo lField in lType.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.DeclaredOnly))
			{
				if (lField.IsLiteral || lField.IsInitOnly) { continue; }
				IList lList = lField.GetValue(null) as IList;
				if (lList != null) { lList.Clear(); }
				else if (lField.FieldType.IsValueType) { lField.SetValue(null, Activator.CreateInstance(lField.FieldType)); }
				else if (lField.FieldType != typeof(string)) { lField.SetValue(null, null); }
			}
		}
	}
}
