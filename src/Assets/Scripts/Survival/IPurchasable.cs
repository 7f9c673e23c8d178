/*
 * Base component giving a purchasable its prompt text and currency cost.
 */
using UnityEngine;

[System.Serializable]
public class IPurchasable : MonoBehaviour
{
    [Header("UI Purchasable Variables")]
    [TextArea]
    public string UIText;
    public float CostToBuy;
}
