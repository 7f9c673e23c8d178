/*
 * A purchasable door that unlocks rooms for spawning. When TryOpenSurvDoor finds enough currency,
 * it charges CostToBuy and raises the OpenSurvDoor event. It then hides the prompt, marks the
 * rooms in IdOfRoomsToOpen unlocked with their spawners active, clears the player's doorway fields
 * and deactivates itself.
 */
using UnityEngine;
using TMPro;

public class SurvivalDoor : IPurchasable
{
    public SurvStatsManager statsManager;
    public SpawnManager spawnManager;
    public LevelManager levelManager;
    public UIManager uiManager;
    
    public int[] IdOfRoomsToOpen;

    void Awake()
    {
        // Found by tag in Awake so that SurvDoorTrigger can read it in Start.
        uiManager = GameObject.FindGameObjectWithTag("UIManager").GetComponent<UIManager>();
    }

    #region New Code
    /// <summary>
    /// Marks the listed rooms as unlocked and activates their spawners.
    /// </summary>
    public void UnlockRooms()
    {
        foreach (int id in IdOfRoomsToOpen)
        {
            // Every room with a matching ID is unlocked, not just the first. Once unlocked,
            // ViableSpawners can draw from the room when it is adjacent to the player's room.
            foreach (Room room in spawnManager.AllRoomsInLevel)
            {
                if (room.ThisRoomID == id)
                {
                    room.isUnlocked = true;
                    foreach (GameObject spawner in room.RoomSpawners)
                        spawner.SetActive(true);
                }
            }
        }
    }

    #endregion

    public void TryOpenSurvDoor(Player player)
    {
        // An equal balance is enough: 100 with CostToBuy 100 opens the door and leaves 0.
        if(statsManager.GetCurrency() >= CostToBuy)
        {
            statsManager.DecreaseCurrency(statsManager.GetCurrency(), CostToBuy);
            GameEvents.current.OpenSurvDoor();
            uiManager.DisableUI();
            UnlockRooms();
            // Cleared here because the door, with its trigger, is deactivated next.
            player.inSurvDoorwayTrigger = false;
            player.targetSurvDoorway = null;
            gameObject.SetActive(false);
          
        }
        else
        {
            Debug.Log("Not Enough Money");
        }
    }
}
