/*
 * Rotates by the given degrees each FixedUpdate unless the game is paused; at 50 steps per second,
 * yRot 1 gives 50° per second.
 */
using UnityEngine;

public class RotateScript : MonoBehaviour
{
    public float xRot;
    public float yRot;
    public float zRot;
    private void FixedUpdate()
    {
        if (!PauseMenu.instance.gameIsPaused)
        {
            gameObject.transform.Rotate(xRot, yRot, zRot);
        }
    }
}
