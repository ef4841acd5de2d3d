/// <summary>
/// How a pole vault attempt ended; Normal is the default. JumpWim and JumpLoose are a cleared and
/// a failed jump (the spellings are kept as the code uses them).
/// </summary>
public enum PoleVaultEndType
{
    Normal = 0,
    Fail,
    JumpWim,
    JumpLoose
}
