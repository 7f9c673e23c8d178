// Stand-in for Audiokinetic Wwise (AkSoundEngine): records and prints the posted events and RTPC values.
using System.Collections.Generic;
using UnityEngine;

namespace AK.Wwise
{
    internal static class NamespaceAnchor
    {
    }
}

public static class AkSoundEngine
{
    public static readonly List<string> postedEvents = new List<string>();
    public static readonly Dictionary<string, float> rtpcValues = new Dictionary<string, float>();

    // Returns the playing ID of the new event (never 0, Wwise's invalid ID).
    public static uint PostEvent(string in_pszEventName, GameObject in_gameObjectID)
    {
        postedEvents.Add(in_pszEventName);
        Debug.Log("Wwise event " + in_pszEventName + " on " + in_gameObjectID?.name);
        return (uint)postedEvents.Count;
    }

    public static void SetRTPCValue(string in_pszRtpcName, float in_value)
    {
        rtpcValues[in_pszRtpcName] = in_value;
        Debug.Log("Wwise RTPC " + in_pszRtpcName + " = " + in_value);
    }
}
