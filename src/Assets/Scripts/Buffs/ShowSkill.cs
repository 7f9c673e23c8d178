/*
 * Shows the first child of this object while the pointer is over it, and hides it again on exit;
 * the child starts hidden.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ShowSkill : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    Transform showSkill;
    void Start()
    {
        showSkill = GetComponent<Transform>();
        // Expects at least one child transform.
        showSkill = showSkill.GetChild(0);
        showSkill.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnPointerEnter(PointerEventData pointerEventData)
    {
        showSkill.gameObject.SetActive(true);
    }

    public void OnPointerExit(PointerEventData pointerEventData)
    {
        showSkill.gameObject.SetActive(false);
    }
}
