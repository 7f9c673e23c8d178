using UnityEngine;

[CreateAssetMenu(fileName = "PlayerPerksData", menuName = "ScriptableObjects/PlayerPerksData")]
public class PlayerPerksData : ScriptableObject
{
    // The perk the player holds now
    public Buff CurrentActivePerk = new Buff();
}
