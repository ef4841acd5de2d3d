/// <summary>
/// How a long jump attempt ended; Normal is the default, a valid jump.
/// </summary>
public enum LongJumpEndType
{
    Normal = 0,
    RunFail,
    JumpFail,
    CrossedLine
}
