using UnityEngine;

public class MysteryBox : MonoBehaviour
{
    // The buffs the box can roll
    public Buff[] OfferedBuffs;

    private Buff rolledBuff;

    void Start()
    {
        GameEvents.current.OnBuyMysteryBox += RollBuff;
    }

    // Picks one of the offered buffs at random when the box is bought
    void RollBuff()
    {
        rolledBuff = OfferedBuffs[Random.Range(0, OfferedBuffs.Length)];
    }

    public Buff GetRolledBuff()
    {
        return rolledBuff;
    }

    // The player can buy from the box only while inside its trigger
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            other.GetComponent<Player>().inMysteryBox = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            other.GetComponent<Player>().inMysteryBox = false;
        }
    }
}
