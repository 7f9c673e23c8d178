/*
 * Holds the player's input actions in one PlayerControls map and turns them on or off as a set.
 * Enable and Disable both walk the array that All builds, so an action declared as a field but
 * left out of that array is never switched with the rest.
 */
using UnityEngine.InputSystem;

// The class the Input System generates from the PlayerInputActions asset: one action map, PlayerControls
public class PlayerInputActions
{
    public class PlayerControlsActions
    {
        // Values read on every change, back to zero included
        public InputAction Move = new InputAction("Move", InputActionType.PassThrough);
        public InputAction FireDirection1 = new InputAction("FireDirection1", InputActionType.PassThrough);
        public InputAction FireDirection2 = new InputAction("FireDirection2", InputActionType.PassThrough);
        // Started on press, performed on release: the player fires while it is held
        public InputAction Shoot = new InputAction("Shoot", InputActionType.Button, interactions: "Press(behavior=1)");
        public InputAction SurvivalDoor = new InputAction("SurvivalDoor", InputActionType.Button);
        public InputAction Powerups = new InputAction("Powerups", InputActionType.Button);
        public InputAction VitalityActive = new InputAction("VitalityActive", InputActionType.Button);
        public InputAction UtilityActive = new InputAction("UtilityActive", InputActionType.Button);
        public InputAction PowerActive = new InputAction("PowerActive", InputActionType.Button);
        public InputAction OpenUI = new InputAction("OpenUI", InputActionType.Button);
        public InputAction Pause = new InputAction("Pause", InputActionType.Button);

        internal InputAction[] All()
        {
            return new[] { Move, FireDirection1, FireDirection2, Shoot, SurvivalDoor, Powerups, VitalityActive, UtilityActive, PowerActive, OpenUI, Pause };
        }
    }

    /// <summary>
    /// Made once per instance, so every read of PlayerControls returns the same actions, and the
    /// ones a script reads are the ones Enable switches on.
    /// </summary>
    public PlayerControlsActions PlayerControls { get; } = new PlayerControlsActions();

    public void Enable()
    {
        foreach (InputAction action in PlayerControls.All())
        {
            action.Enable();
        }
    }

    public void Disable()
    {
        foreach (InputAction action in PlayerControls.All())
        {
            action.Disable();
        }
    }
}
