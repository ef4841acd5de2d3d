/// <summary>
/// The events. The menu steps through 0..8 with wrap-around, so Sprint is first and
/// PoleVault last of those; the names are used in saved keys, so they must not change.
/// </summary>
public enum Discipline
{
    Sprint = 0,
    Hurdles = 1,
    Swimming = 2,
    Javelin = 3,
    LongJump = 4,
    Weightlifting = 5,
    Rowing = 6,
    MiddleDistanceRunning = 7,
    PoleVault = 8,
    None = 9
}
