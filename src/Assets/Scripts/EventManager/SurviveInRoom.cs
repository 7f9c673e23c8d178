/*
 * Runs a timed survival event for a room. When the shared GameEvents hub raises OnSurviveInRoom
 * with this component's EventID, it enables the blocking colliders and spawner objects, and it can
 * glide the main camera to a set point. Update then counts down TimeToSurvive. At zero it disables
 * both lists and resets the timer. Start must subscribe before the event is raised.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class SurviveInRoom : MonoBehaviour
{

    //#####~~=={Event Variables}==~~#####

    [Header("Total Event Time")]
    public float TimeToSurvive;

    /// <summary>
    /// Counts down only while inEvent is true. For example, with TimeToSurvive = 30 the event ends
    /// after about 30 seconds.
    /// </summary>
    private float eventTimer;

    [Header("This Event ID | Incase We Have Multiple Events")]
    public int EventID;

    [Header("Event Camera Variables")]
    public bool UseEventCam;
    public Camera MainCamera;
    public Transform EventCamPosition;
    public float CamLerpSpeed;

    //#####~~=={Spawning & Portal Variables}==~~#####

    [Header("Event Specific Spawners")]
    public List<GameObject> SpawnersList;

    [Header("These Block Pathways During Event")]
    public List<Collider> BoundariesList;

    private bool inEvent;

    private void Start()
    {
        GameEvents.current.OnSurviveInRoom += TriggerEvent;
        eventTimer = TimeToSurvive;
    }
    
    private void Update ()
    {
        if (inEvent)
        {
            eventTimer -= Time.deltaTime;

            if(eventTimer <= 0)
            {
                EndEvent();
                // The reset lets a later trigger with the same ID start a full countdown again.
                eventTimer = TimeToSurvive;
            }
        }
    }

    //Start Event
    public void TriggerEvent(int id)
    {
        // Other IDs are ignored, so several instances can listen to the one broadcast.
        if(id == EventID)
        {
            inEvent = true;
            if (UseEventCam)
            {
                StartCoroutine(LerpMainCamera(EventCamPosition, CamLerpSpeed));
            }

            SetBoundariesState(ref BoundariesList,true);
            SetSpawnersState(ref SpawnersList,true);
        }
    }

    //End Event
    public void EndEvent()
    {
        inEvent = false;
        SetBoundariesState(ref BoundariesList, false);
        SetSpawnersState(ref SpawnersList, false);
    }

    public IEnumerator LerpMainCamera(Transform endPos, float speed)
    {
        while (MainCamera.transform.position != endPos.position)
        {
            // speed is a fraction of the remaining gap per frame, not units per second. With 0.1
            // the camera closes 10% of the gap each frame until its position compares equal to the
            // target.
            MainCamera.transform.position = Vector3.Lerp(MainCamera.transform.position, endPos.position, speed);
            yield return new WaitForEndOfFrame();
        }

        yield return null;
    }

    public void SetBoundariesState(ref List<Collider> boundariesList, bool state)
    {
        if (boundariesList == null)
            throw new ArgumentNullException();

        foreach (Collider item in boundariesList)
        {
            item.enabled = state;
        }
    }

    public void SetSpawnersState(ref List<GameObject> spawnerList, bool state)
    {
        if (spawnerList == null)
            throw new ArgumentNullException();

        foreach (GameObject item in spawnerList)
        {
            item.SetActive(state);
        }
    }

    public void EventTest()
    {
        // Raises the event through the shared hub, so every listener with this ID reacts,
        // including this one.
        GameEvents.current.SurviveInRoom(EventID);
    }
}
