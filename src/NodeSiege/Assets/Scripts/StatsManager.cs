/*
 * Keeps kill counts, overall and per enemy type, reading them from PlayerPrefs when the component
 * starts and writing each count back as soon as it changes. The counts persist across sessions
 * under fixed string keys, so Start and AddEnemiesKilled must use identical key names.
 */
using UnityEngine;

public class StatsManager : MonoBehaviour
{
    public int enemiesKilled, shellNodesKilled, speedNodesKilled, tankNodesKilled, splittingNodesKilled, pulsatingNodesKilled, leechesKilled;
    JsonStatsManager jsonStats;

    // Start is called before the first frame update
    void Start()
    {
        // A missing key yields zero, so on a first run every count starts at zero.
        enemiesKilled = PlayerPrefs.GetInt("Enemies Killed", 0);
        shellNodesKilled = PlayerPrefs.GetInt("Shell Nodes Killed", 0);
        speedNodesKilled = PlayerPrefs.GetInt("Speed Nodes Killed", 0);
        tankNodesKilled = PlayerPrefs.GetInt("Tank Nodes Killed", 0);
        splittingNodesKilled = PlayerPrefs.GetInt("Splitting Nodes Killed", 0);
        pulsatingNodesKilled = PlayerPrefs.GetInt("Pulsating Nodes Killed", 0);
        leechesKilled = PlayerPrefs.GetInt("Leeches Killed", 0);
        jsonStats = gameObject.GetComponent<JsonStatsManager>();
    }

    /// <summary>
    /// The total always rises by one, while the type string must match exactly and
    /// case-sensitively; for example, "shellnode" raises enemiesKilled but no per-type count.
    /// </summary>
    public void AddEnemiesKilled(string enemyType)
    {
        enemiesKilled += 1;
        // Saved before the type check, so an unrecognized type still updates the stored total.
        PlayerPrefs.SetInt("Enemies Killed", enemiesKilled);
        if (enemyType == "ShellNode")
        {
            shellNodesKilled += 1;
            PlayerPrefs.SetInt("Shell Nodes Killed", shellNodesKilled);
        }
        else if (enemyType == "SpeedNode")
        {
            speedNodesKilled += 1;
            PlayerPrefs.SetInt("Speed Nodes Killed", speedNodesKilled);
        }
        else if (enemyType == "TankNode")
        {
            tankNodesKilled += 1;
            PlayerPrefs.SetInt("Tank Nodes Killed", tankNodesKilled);
        }
        else if (enemyType == "SplittingNode")
        {
            splittingNodesKilled += 1;
            PlayerPrefs.SetInt("Splitting Nodes Killed", splittingNodesKilled);
        }
        else if (enemyType == "PulsatingNode")
        {
            pulsatingNodesKilled += 1;
            PlayerPrefs.SetInt("Pulsating Nodes Killed", pulsatingNodesKilled);
        }
        else if (enemyType == "Leech")
        {
            leechesKilled += 1;
            PlayerPrefs.SetInt("Leeches Killed", leechesKilled);
        }
    }
}
