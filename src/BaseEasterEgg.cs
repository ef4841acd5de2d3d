/*
 * Base for the easter-egg components. It holds a threshold that subclasses set in Start, a counter
 * they fill before calling ManageEasterEgg, and flags for appeared, conditions met and data ready.
 * EasterEggsController calls ResetData and OnUpdate on it.
 */
using UnityEngine;

public class BaseEasterEgg : MonoBehaviour
{
    protected EasterEggsController easterEggsController;
    
    protected bool hasAppeared = false;
    protected bool hasFulifiedConditions = false;

    protected int occurenceRate;
    protected int occurenceCounter;

    protected bool isDataPrepared = false;
    private bool isReadyToShow = false;
    
    public int OccurenceRate { get { return occurenceRate; } }

    public void ResetData()
    {
        isDataPrepared = false;
        hasAppeared = false;
        hasFulifiedConditions = false;
    }
    
    protected virtual void Start()
    {
        easterEggsController = EasterEggsController.Instance;
    }

    public virtual void OnUpdate()
    {
    }
    
    public virtual bool ManageEasterEgg()
    {
        // The egg is ready only if it has not appeared yet and the counter has reached the rate.
        // For example, with rate 7 a counter of 7 returns true and a counter of 6 returns false.
        if (!hasAppeared && occurenceCounter >= occurenceRate)
        {
            return isReadyToShow = true;
        }
        else
        {
            return isReadyToShow = false;
        }
    }
}
