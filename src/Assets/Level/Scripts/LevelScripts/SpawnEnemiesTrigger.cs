/*
 * When an object on layer 10 enters, it starts the listed spawners and shows the pre-placed
 * enemies, which Start hid. Depending on the flags this happens at once, after a delay, or after a
 * camera cinematic. The cinematic moves the main camera to targetCameraLoc while it looks at
 * rotTarget, then moves it back toward the player camera's starting spot. Both timed paths disable
 * this collider afterwards so they cannot run again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpawnEnemiesTrigger : MonoBehaviour, I_Interactable
{
    public bool isGenEvent;
    public List<GameObject> enemySpawner;
    public List<GameObject> enemies;
    [Header("Delay")]
    public bool isDelay;
    public float delay;
    [Header("CamAnim")]
    public float cinematicDelay;
    public bool isCinematic;
    public float cinematicLength;
    public Transform targetCameraLoc;
    Camera mainCamera;
    public Transform rotTarget;
    GameObject player;

    // Start is called before the first frame update
    void Start()
    {
        mainCamera = GameObject.FindWithTag("PlayerCamera").GetComponent<Camera>();
        player = GameObject.FindWithTag("Player");
        for (int i = 0; i < enemies.Count; i++)
        {
            enemies[i].SetActive(false);
        }
    }

    // Call by Interact
    public void StartInteract()
    {
    }

    public void OnTriggerEnter(Collider other)
    {
        // When both isCinematic and isDelay are set, the cinematic wins and delay is ignored.
        if (other.gameObject.layer == 10 && (isDelay || isCinematic))
        {
            StartCoroutine(isCinematic ? SpawnCinematic() : SpawnDelay());
        }
        else if (other.gameObject.layer == 10)
        {
            EnableSpawners();
        }
    }

    public void OnTriggerExit(Collider other)
    {

    }

    public void EnableSpawners()
    {


        for (int i = 0; i < enemySpawner.Count; i++)
        {
            // Each spawner object must carry an EnemySpawner component, because GetComponent is
            // dereferenced without a check.
            enemySpawner[i].GetComponent<EnemySpawner>().SpawnStart();
        }
        for (int i = 0; i < enemies.Count; i++)
        {
            enemies[i].SetActive(true);
            
        }
    }

    public void DisableCollider()
    {
        GetComponent<Collider>().enabled = false;
    }

    IEnumerator SpawnCinematic()
    {
        if (isCinematic)
        {
            // The animation event only fires here when isGenEvent is set, unlike SpawnDelay, which
            // always fires it.
            yield return new WaitForSeconds(cinematicDelay);
            if (isGenEvent)
            {
                GameEvents.current.TriggerAnimation();
            }
            GameEvents.current.CinematicEventBool(true);
            // A factor of 0.01 moves the camera 1% of the remaining distance each frame; from 10
            // units away, 9.9 remain after one frame.
            Coroutine lookAtTarget = StartCoroutine(LerpMainCameraLookAt(targetCameraLoc, rotTarget, 0.01f));
            
            
            //Call Wait
            Debug.Log("Waiting for " + cinematicLength);
            yield return new WaitForSeconds(cinematicLength);

            StartCoroutine(LerpMainCameraLookAt(mainCamera.GetComponent<PlayerCamera>().GetStartingPos(), player.transform, 0.01f));
            // The outbound lerp is stopped in the same frame the return lerp starts, so the two
            // never fight over the camera.
            StopCoroutine(lookAtTarget);

            yield return new WaitForSeconds(1.5f);

            GameEvents.current.CinematicEventBool(false);

            EnableSpawners();
            DisableCollider();
            // This also stops the return lerp, so the camera stays wherever it has reached after
            // the 1.5 second wait.
            StopAllCoroutines();
        }
        Debug.Log("Returning");
        yield return null;
    }

    public IEnumerator SpawnDelay()
    {
        yield return new WaitForSeconds(delay);
        GameEvents.current.TriggerAnimation();
        EnableSpawners();
        DisableCollider();
        StopAllCoroutines();
        yield return null;
    }

    public IEnumerator LerpMainCamera(Transform endPos, float speed)
    {
        Camera MainCamera = Camera.main;
        // Unity's Vector3 inequality allows a tiny tolerance, which lets this ever-shrinking lerp
        // end once it is close enough.
        while (MainCamera.transform.position != endPos.position)
        {
            MainCamera.transform.position = Vector3.Lerp(MainCamera.transform.position, endPos.position, speed);
            yield return new WaitForEndOfFrame();
        }
        yield return null;
    }

    public IEnumerator LerpMainCamera(Transform endPos, Transform rotTarger, float speed)
    {
        while (mainCamera.transform.position != endPos.position)
        {
            mainCamera.transform.position = Vector3.Lerp(mainCamera.transform.position, endPos.position, speed);
            mainCamera.transform.rotation = Quaternion.Lerp(mainCamera.transform.rotation, rotTarget.rotation, speed);
            yield return new WaitForEndOfFrame();
        }
        yield return null;
    }

    public IEnumerator LerpMainCameraLookAt(Transform target, Transform lookTarget, float speed)
    {
        while (mainCamera.transform.position != target.position)
        {
            mainCamera.transform.position = Vector3.Lerp(mainCamera.transform.position, target.position, speed);
            mainCamera.transform.LookAt(lookTarget);
            yield return new WaitForEndOfFrame();
        }
        yield return null;
    }
}
