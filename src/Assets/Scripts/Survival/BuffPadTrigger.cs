/*
 * Tells the Player which BuffPad it is standing on and shows that pad's prompt text; both are
 * cleared on exit.
 */
using UnityEngine;

public class BuffPadTrigger : MonoBehaviour
{
    public UIManager uiManager;

    BuffPad thisPad;

    // Start is called before the first frame update
    void Start()
    {
        // Expects the BuffPad on this trigger's parent object.
        thisPad = transform.parent.gameObject.GetComponent<BuffPad>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            // BuffPad.DisableBuffPad clears these same two fields after a purchase on a pad that
            // is not a soft-cap node.
            other.GetComponent<Player>().inSurvBuffPad = true;
            other.GetComponent<Player>().targetBuffPad = thisPad;
            uiManager.DisplayUI(thisPad.UIText);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            uiManager.DisableUI();
            other.GetComponent<Player>().inSurvBuffPad = false;
            other.GetComponent<Player>().targetBuffPad = null;
        }
    }
}
