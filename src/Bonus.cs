/// <summary>
/// Bonuses a finished event can earn; each has its text and experience in a BonusScriptable.
/// </summary>
public enum Bonus
{
    FirstPlace,
    SecondPlace,
    ThirdPlace,
    AtLeastTried,
    FriendlyGame,
    FirstPlay,
    NewBest,
    DoubleBest,
    FlawlessVictory,
    FromLastToFirst,
    CloseCall
}
