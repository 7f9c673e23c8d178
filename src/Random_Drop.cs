using UnityEngine;

public class RandomDrop : MonoBehaviour {

    [System.Serializable]
    public class DropRates
    {
        public GameObject powerUp;
        [Header("From 1 - 100")]
        public int dropChance;   //1-100

        [HideInInspector]
        public int firstDiceNumber;
        [HideInInspector]
        public int secondDiceNumber;

    }

    public DropRates[] drops;

    private void Start()
    {
        GetTotalChances();
        AssignNumbers();
    }

    public GameObject Roll()
    {
        int diceRoll = Random.Range(1, 101);

        for(int i = 0; i < drops.Length; i++)
        {
            if (diceRoll >= drops[i].firstDiceNumber && diceRoll <= drops[i].secondDiceNumber)
            {
                Debug.Log(drops[i].firstDiceNumber);
                Debug.Log(drops[i].secondDiceNumber);
                return drops[i].powerUp; //moves through the if statemenets until it finds a case, gives power up back to source (Drone script)
            }
        }
        return null; //No drop for this roll
    }

    private void AssignNumbers()
    {
        int firstStart = 1;

        for(int i = 0; i < drops.Length; i++)
        {
            drops[i].firstDiceNumber = firstStart;

            drops[i].secondDiceNumber = firstStart + drops[i].dropChance - 1; //minus bc the droprate is the length so if it's 50-100% there's 50 possible values, but you don't +1 bc first start counts as one cause reasonsssss
            firstStart += drops[i].dropChance;
        }
    }

    private void GetTotalChances() //dev function just to test to insure they don't over 100 possibilties
    {
        float total = 0;

        for (int i = 0; i < drops.Length; i++)
        {
            total += drops[i].dropChance;
        }

        if (total > 100)
        {
            Debug.LogError("Total drop rates are too high, bring them down under 100");
        }
    }
}
