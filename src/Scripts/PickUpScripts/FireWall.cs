/*
 * Switches fireWall on and off on a repeating cycle. With wallTimer 3, it is turned off at 3 s,
 * back on with its sound at 6 s, and the count restarts.
 */
using UnityEngine;

public class FireWall : MonoBehaviour
{
    public GameObject fireWall;
    public float wallTimer;
    private float startTimer;

    private void Update()
    {
        startTimer += Time.deltaTime;

        if (startTimer >= wallTimer)
        {
            fireWall.SetActive(false);
        }

        if (startTimer >= wallTimer * 2)
        {
            fireWall.SetActive(true);
            AkSoundEngine.PostEvent("Play_FireWallSound", gameObject);
            startTimer = 0;
        }

    }
}
