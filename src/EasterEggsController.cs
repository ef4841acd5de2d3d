/*
 * Singleton hub that adds one component for each easter egg to its own GameObject and keeps the
 * prefabs those eggs spawn. It also holds the list of eggs that are active for the current
 * discipline. AssignEasterEggs resets the old list and builds a new one per discipline; some
 * choices are gated by the player's mastery level. Update then forwards OnUpdate to each active
 * egg every frame, so an egg that is not in the list gets no per-frame work.
 */
using System.Collections.Generic;
using UnityEngine;

public class EasterEggsController : MonoBehaviour
{
    public static EasterEggsController Instance;

    [HideInInspector]
    public ParrotEasterEgg ParrotEasterEgg;
    
    [HideInInspector]
    public JaguarEasterEgg JaguarEasterEgg;
    
    [HideInInspector]
    public SharkEasterEgg SharkEasterEgg;
    
    [HideInInspector]
    public NakedManEasterEgg NakedManEasterEgg;
    
    [HideInInspector]
    public LongJumpFailEasterEgg LongJumpFailEasterEgg;

    /// <summary>
    /// Eggs driven by Update. The list is empty until AssignEasterEggs runs.
    /// </summary>
    private List<BaseEasterEgg> easterEggsList = new List<BaseEasterEgg>();

    [Header("Easter Eggs Prefabs")]
    public GameObject Parrot;
    public GameObject Jaguar;
    public GameObject Shark;
    public GameObject NakedMan;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else if (Instance != this)
        {
            Destroy(this);
        }
        
        // The components are added at runtime, so their Start runs later, before their first
        // frame, and not inside this Awake. Start is where they read EasterEggsController.Instance
        // and set their rates.
        ParrotEasterEgg = gameObject.AddComponent<ParrotEasterEgg>();
        JaguarEasterEgg = gameObject.AddComponent<JaguarEasterEgg>();
        SharkEasterEgg = gameObject.AddComponent<SharkEasterEgg>();
        NakedManEasterEgg = gameObject.AddComponent<NakedManEasterEgg>();
        LongJumpFailEasterEgg = gameObject.AddComponent<LongJumpFailEasterEgg>();
    }

    private void Update()
    {
        for (int i = 0; i < easterEggsList.Count; i++)
        {
            easterEggsList[i].OnUpdate();
        }
    }

    public void AssignEasterEggs(Discipline discipline)
    {
        // Resetting the outgoing eggs clears their appeared, conditions and data flags. That lets
        // an egg used again, such as the jaguar for Sprint and then MiddleDistanceRunning, trigger
        // anew.
        for (int i = 0; i < easterEggsList.Count; i++)
        {
            easterEggsList[i].ResetData();
        }
        
        easterEggsList.Clear();
        
        switch(discipline)
        {
            case Discipline.Sprint:
                // Sprint gets the jaguar only from mastery level 1 and Swimming gets the shark
                // only from level 2. Weightlifting and unlisted disciplines get no egg from this
                // switch.
                if (Prefs.GetMasteryLevel(Discipline.Sprint) >= 1)
                {
                    easterEggsList.Add(JaguarEasterEgg);
                }
                break;
            case Discipline.Weightlifting:
                break;
            case Discipline.Javelin:
                easterEggsList.Add(ParrotEasterEgg);
                break;
            case Discipline.Swimming:
                if (Prefs.GetMasteryLevel(Discipline.Swimming) >= 2)
                {
                    easterEggsList.Add(SharkEasterEgg);
                }
                break;
            case Discipline.Hurdles:
                easterEggsList.Add(NakedManEasterEgg);
                break;
            case Discipline.LongJump:
                easterEggsList.Add(LongJumpFailEasterEgg);
                break;
            case Discipline.MiddleDistanceRunning:
                easterEggsList.Add(JaguarEasterEgg);
                break;
            default:
                break;
        }
    }
}
