// Stand-in for Steamworks.NET (SteamUserStats, SteamUtils, SteamManager): an in-memory Steam client that is always running.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Steamworks
{
    public static class SteamUserStats
    {
        // Achievement states on this client, and the ones sent to the Steam servers by StoreStats.
        public static readonly Dictionary<string, bool> achievements = new Dictionary<string, bool>();
        public static readonly Dictionary<string, bool> stored = new Dictionary<string, bool>();
        static readonly List<string> icons = new List<string>();

        public static bool SetAchievement(string pchName)
        {
            achievements[pchName] = true;
            return true;
        }

        public static bool ClearAchievement(string pchName)
        {
            achievements[pchName] = false;
            return true;
        }

        public static bool GetAchievement(string pchName, out bool pbAchieved)
        {
            achievements.TryGetValue(pchName, out pbAchieved);
            return true;
        }

        public static bool StoreStats()
        {
            foreach (KeyValuePair<string, bool> a in achievements)
            {
                stored[a.Key] = a.Value;
            }
            return true;
        }

        // An image handle (1 and up) for the achievement's icon.
        public static int GetAchievementIcon(string pchName)
        {
            if (!icons.Contains(pchName))
            {
                icons.Add(pchName);
            }
            return icons.IndexOf(pchName) + 1;
        }

        internal static bool IsImage(int iImage) => iImage > 0 && iImage <= icons.Count;
    }

    public static class SteamUtils
    {
        // Every icon is a blank 64x64 RGBA image.
        const uint IconSize = 64;

        public static bool GetImageSize(int iImage, out uint pnWidth, out uint pnHeight)
        {
            bool found = SteamUserStats.IsImage(iImage);
            pnWidth = found ? IconSize : 0;
            pnHeight = found ? IconSize : 0;
            return found;
        }

        public static bool GetImageRGBA(int iImage, byte[] pubDest, int nDestBufferSize)
        {
            if (!SteamUserStats.IsImage(iImage) || nDestBufferSize < IconSize * IconSize * 4)
            {
                return false;
            }
            Array.Clear(pubDest, 0, (int)(IconSize * IconSize * 4));
            return true;
        }
    }
}

// The script Steamworks.NET ships to start the Steam API; the stand-in Steam client is always running.
public class SteamManager : MonoBehaviour
{
    public static bool Initialized => true;
}
