// Something the player starts by pressing the interact button inside its trigger
public interface I_Interactable
{
    void StartInteract();
}
