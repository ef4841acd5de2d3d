/// <summary>
/// How a javelin attempt ended; Normal is the default, a throw that landed.
/// </summary>
public enum JavelinEndType
{
    Normal = 0,
    RunFail,
    PrepareThrowFail,
    ThrowFail
}
