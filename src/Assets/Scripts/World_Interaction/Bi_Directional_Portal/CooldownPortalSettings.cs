/*
 * Asset holding the teleport delay and cooldown in seconds, plus an Active flag.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Bi-Dir CD Portal Settings", menuName = "ScriptableObjects/Portals/Bi-Dir CD Portal")]
public class CooldownPortalSettings : ScriptableObject
{
    public float TeleportDelay;
    public float PortalCooldown;
    public bool Active;
}
