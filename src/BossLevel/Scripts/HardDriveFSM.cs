/*
 * Repeats Idle, Swipe and Saw from Update. Idle waits timeInIdle seconds, Swipe damages the player
 * at once, and Saw runs a line-of-sight hit. Swipe and Saw each take a single frame before passing
 * on. Health at or below zero forces Death, which destroys the boss.
 */
using UnityEngine;

public class HardDriveFSM : MonoBehaviour
{
    public enum State
    {
        Idle,
        Swipe,
        Saw,
        Death
    }

    State currentState;

    public float maxHealth;
    float currentHealth;

    public float swipeDamage;
    public float sawDamage;
    public GameObject sawSpawnPoint;

    public float timeInIdle;
    float internalTimeInIdle;

    public State startState;
    // Start is called before the first frame update
    void Start()
    {
        currentState = startState;

        currentHealth = maxHealth;
        internalTimeInIdle = timeInIdle;
    }

    // Update is called once per frame
    void Update()
    {
        if(currentHealth <= 0)
        {
            currentState = State.Death;
        }

        switch (currentState)
        {
            case State.Idle:
                Idle();
            break;
            case State.Swipe:
                Swipe();
            break;
            case State.Saw:
                Saw();
            break;
            case State.Death:
                Death();
            break;
        }
    }

    public void Idle(){
        // Idle never refills its own timer; Saw does. So an Idle start state uses the value set in
        // Start.
        internalTimeInIdle -= Time.deltaTime;
        if(internalTimeInIdle <= 0)
        {
            currentState = State.Swipe;
        }
    }

    public void Swipe(){
        // Hits the object tagged Player wherever it is, with no range or line-of-sight check.
        GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().ApplyDamage(swipeDamage);
        currentState = State.Saw;
    }

    public void Saw(){
        //the saw flies from its spawn point at the player and hurts him unless something stands in between
        Vector3 directionToPlayer = GameObject.FindGameObjectWithTag("Player").transform.position - sawSpawnPoint.transform.position;
        RaycastHit raycastHit;
        // The raycast has no length limit, and damage lands only if the first collider hit is
        // tagged Player.
        if (Physics.Raycast(sawSpawnPoint.transform.position, directionToPlayer, out raycastHit) && raycastHit.transform.tag == "Player")
        {
            raycastHit.transform.GetComponent<Player>().ApplyDamage(sawDamage);
        }
        internalTimeInIdle = timeInIdle;
        currentState = State.Idle;
    }

    public void ApplyDamage(float damage){
        currentHealth = currentHealth - damage;
    }

    public void Death(){
        Destroy(gameObject);
    }
}
