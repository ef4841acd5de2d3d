/// <summary>
/// A state of a player in an event; the player controller forwards the frame and the input to it.
/// </summary>
public interface IPlayerState
{
    void EnterState();
    void UpdateState();
    void ExitState();
    void OnButtonClicked(bool isLeftButton);
    void OnButtonDown(bool isLeftButton);
    void OnButtonUp();
    void OnSwipe(float value);
    void ToEndState();
}
