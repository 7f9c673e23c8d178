// A survival perk, bought from a buff pad or rolled from the mystery box
[System.Serializable]
public class Buff
{
    public enum Buffs
    {
        Armada, Afterburner, BreakTheMachine, ChargingPower, DoomBlades,
        FervorOfBattle, LastChance, PhaserLaser, VitalStrikes, WaveDash,
        TripleBarrage, Overclock, LashingBlitz, HeightenedDefenses, IncreasedDamage,
        IncreaseAttackSpeed, IncreaseHealth, HullMending, ChainReaction, IncreaseArmor
    }

    public string Name;
}
