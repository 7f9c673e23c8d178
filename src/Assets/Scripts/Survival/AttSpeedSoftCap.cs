using UnityEngine;

// Beside an attack speed BuffPad: the pad stays open and grows dearer with each purchase
public class AttSpeedSoftCap : MonoBehaviour
{
    // BuffPad multiplies its cost by this after each purchase
    public float CostMultiplier = 1.5f;

    private BuffPad pad;
    private float shownCost;

    void Start()
    {
        pad = GetComponent<BuffPad>();
        shownCost = pad.CostToBuy;
    }

    // Keeps the pad open for the next purchase and shows its new cost in the prompt
    public void ScaleBuff()
    {
        pad.SoftCapNode = true;
        pad.UIText = pad.UIText.Replace(shownCost.ToString(), pad.CostToBuy.ToString());
        shownCost = pad.CostToBuy;
    }
}
