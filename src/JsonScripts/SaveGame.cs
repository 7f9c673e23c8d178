using UnityEngine;

// Holds the save slot the player picked, the skin worn and the levels finished.
// It sits on the JsonStatsManager object, whose DontDestroyOnLoad keeps both through scene loads.
public class SaveGame : MonoBehaviour
{
    [Header("Save Slot Picked")]
    public bool saveSlot1;
    public bool saveSlot2;
    public bool saveSlot3;

    [Header("Skin Worn")]
    public bool redSkin;
    public bool blueSkin;

    [Header("Levels Finished")]
    public bool lvl1Done, lvl2Done, lvl3Done, lvl4Done, lvl5Done, lvl6Done, lvl7Done, lvl8Done, lvl9Done, lvl10Done;
    public bool lvl11Done, lvl12Done, lvl13Done, lvl14Done, lvl15Done, lvl16Done, lvl17Done, lvl18Done, lvl19Done, lvl20Done;
    public bool lvl21Done, lvl22Done, lvl23Done, lvl24Done, lvl25Done;

    // Wear the red skin
    public void SaveRedSkin()
    {
        redSkin = true;
        blueSkin = false;
    }

    // Wear the blue skin
    public void SaveBlueSkin()
    {
        blueSkin = true;
        redSkin = false;
    }
}
