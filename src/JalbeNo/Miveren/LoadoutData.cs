using UnityEngine;

[CreateAssetMenu(fileName = "LoadoutData", menuName = "ScriptableObjects/LoadoutData")]
public class LoadoutData : ScriptableObject
{
    // None: no demo loadout was chosen (a game started from a save slot)
    public enum Loadouts
    {
        None, Power, Utility, Vitality
    }

    public Loadouts Loadout;

    public void SetLoadout(Loadouts _loadout)
    {
        Loadout = _loadout;
    }
}
