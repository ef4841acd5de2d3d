/// <summary>
/// A state of the javelin itself; the player's states move it on to prepare and throw.
/// </summary>
public interface IJavelinState
{
    void EnterState();
    void UpdateState();
    void ExitState();
    void ToPrepareState();
    void ToThrowState();
}
