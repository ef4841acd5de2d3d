/// <summary>
/// A state of the race camera (start, run, finish).
/// </summary>
public interface ICameraState
{
    void EnterState();
    void UpdateState();
    void ExitState();
}
