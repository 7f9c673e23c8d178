 /*
  * Kept across scene loads, and reachable through the static script field. It queries, sets and
  * clears Steam achievements by ID, with the status shared through the unlockTest field. It can
  * also fetch an achievement's icon into a material texture. When Steam is not initialized, the
  * object deactivates itself in Awake.
  */
 using System.Collections;
using UnityEngine;
using Steamworks;

public class SteamAchievements : MonoBehaviour
{
    public static SteamAchievements script;
    SaveGame saveScript;
    uint icon_width;
    uint icon_height;
    /// <summary>
    /// Steam image handle; 0 or less is treated as no icon yet.
    /// </summary>
    int iconInt = -1;
    public bool unlockTest;

    public Material achievementIcon;
    public Texture2D texture_SteamUnknown;
    public Texture2D texture_IconNotFound;

    void Awake()
    {
        DontDestroyOnLoad(gameObject);

        script = this;

        saveScript = FindObjectOfType<SaveGame>();

        if (!SteamManager.Initialized)
        {
            gameObject.SetActive(false);
            return;
        }
    }

    //Achievement Status and Toggle Status
    public void UnlockAchievement(string ID)
    {
        // Refreshes unlockTest, so an achievement that is already unlocked is not set or stored
        // again.
        TestAchievement(ID);

        if (!unlockTest)
        {
            SteamUserStats.SetAchievement(ID);
            SteamUserStats.StoreStats();
        }
    }
    public void LockAchivement(string ID)
    {
        TestAchievement(ID);

        if (unlockTest)
        {
            // Clearing only happens when the status just read shows the achievement as unlocked.
            SteamUserStats.ClearAchievement(ID);
        }
    }

    public bool GetAchievementStatus(string ID)
    {
        TestAchievement(ID);
        return unlockTest;
    }

    public void ReconcileWithSaveProfile()
    {

    }

    private void TestAchievement(string ID)
    {
        SteamUserStats.GetAchievement(ID, out unlockTest);
    }

    //Get the achievement icon
    IEnumerator GetAchievementIcon(string ID)
    {
        iconInt = 0;
        int count = 0;

        // Polls once per frame for at most 400 frames, then falls back to the not-found texture.
        while (iconInt <= 0 && count < 400)
        {
            iconInt = SteamUserStats.GetAchievementIcon(ID);
            count++;
            yield return null;
        }

        if(iconInt <= 0)
        {
            achievementIcon.SetTexture("IconText", texture_IconNotFound);
            achievementIcon.SetTextureScale("IconText", new Vector2(1, 1));
            yield break;
        }

        SteamUtils.GetImageSize(iconInt,out icon_width,out icon_height);
        // Four bytes per RGBA pixel; a 64 by 64 icon needs 16384 bytes.
        byte[] imageData = new byte[4 * (int)icon_width * (int)icon_height];
        SteamUtils.GetImageRGBA(iconInt, imageData, 4 * ((int)icon_width * (int)icon_height));

        Texture2D achTexture = new Texture2D((int)icon_width, (int)icon_height, TextureFormat.RGBA32, false);
            achTexture.LoadRawTextureData(imageData);
            achTexture.Apply();

        achievementIcon.SetTexture("IconText", achTexture);
        // The -1 on the second axis flips the texture vertically, while the fallback keeps the 1,1
        // scale.
        achievementIcon.SetTextureScale("IconText", new Vector2(1f, -1f));
    }

    void Update()
    {
    }
}
