/// <summary>
/// A weightlifting player or UI state; the controller calls OnExit on the old state and OnEnter on
/// the new one, then OnUpdate each frame.
/// </summary>
public interface IState
{
    void OnEnter();
    void OnUpdate();
    void OnExit();
    void OnButtonClick(bool isLeftButton);
}
