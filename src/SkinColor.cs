/// <summary>
/// Body colours, stored as ints in the "SkinColor" prefs. White..Latino is the range the player
/// steps through; EasterEgg belongs to the hidden character only.
/// </summary>
public enum SkinColor
{
    White = 0,
    Asian = 1,
    Black = 2,
    Latino = 3,
    EasterEgg = 4
}
