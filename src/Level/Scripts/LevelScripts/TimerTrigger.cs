using UnityEngine;

public class TimerTrigger : MonoBehaviour
{
    TimerManager timeManager;
    bool startTimer;
    // Start is called before the first frame update
    void Start()
    {
        timeManager = GetComponentInParent<TimerManager>();
    }

    // Update is called once per frame
    void Update()
    {
        if (startTimer)
        {
            timeManager.BeginTimer();
        }
        if(timeManager.enemyTimer <= 0)
        {
            timeManager.ResetTimer();
            gameObject.SetActive(false);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Player")
        {
            startTimer = true;
        }
    }
}
