using UnityEngine;
/// <summary>
/// This class is for manageing visual quality of the game
/// </summary>
public class QualityManager : MonoBehaviour {
}
