using UnityEngine;
using TMPro;

[System.Serializable]
public class MobCountManagement
{
    // Total enemies to spawn

    [Header("Controls Amount of Mobs Each Round")]
    public float INITEnemiesToSpawn;
    public float moreEnemiesPerRound;

    [Header("Read Only")]
    public float enemiesRemaining; // How many enemies need to be killed
    public float CurLevelKills;
}
