using UnityEngine;

/*
 * This script is attached to every combo prefabs
 */
public class ComboObject : MonoBehaviour {

    #region PUBLIC_VAR
    /// <summary>
    /// The combo kind and the amount it adds; this is data read by other scripts.
    /// </summary>
    public geComboType _ecomboType;
    public int _ivalueToIncrease;
    #endregion
}
