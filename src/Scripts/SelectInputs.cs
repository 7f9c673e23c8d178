/*
 * On the first vertical input, selects the given object in the event system so menu navigation has
 * a starting point. Disabling resets this, so the next enable selects it again.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;

public class SelectInputs : MonoBehaviour
{
    public EventSystem eventSystem;
    public GameObject selectedObject;

    private bool buttonSelected;

    void Start()
    {
        
    }


    void Update()
    {
        if (Input.GetAxisRaw("Vertical") != 0 && buttonSelected == false)
        {
            eventSystem.SetSelectedGameObject(selectedObject);
            buttonSelected = true;
        }
        
    }

    private void OnDisable()
    {
        buttonSelected = false;
    }
}
