/*
 * Runs a single timed dash. A countdown coroutine shows three starter commands one second apart
 * and then lets Update add frame time to the run clock. The property setters copy their values
 * onto TextMeshPro labels. Awake registers the singleton and loads the saved record from a binary
 * file in the persistent data folder, and Start shows "Nan" as the best time when no file exists.
 * Save writes the same layout that Load reads back, so the two must change together.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using MovementEffects;
using TMPro;
using System.IO;

/// <summary>
/// Holds one saved record while Save and Load copy it field by field to and from the binary file;
/// the class itself is never serialised as a whole.
/// </summary>
[Serializable]
class RunData
{
    public float bestTime;
    public float reaction;
    public List<float> runRecord;
}

public class CompetitionController : MonoBehaviour
{
    private static CompetitionController instance;

    public static CompetitionController Instance
    {
        get
        {
            // Adding the component runs its Awake, which assigns instance, so the new object is
            // what the getter returns.
            if (instance == null)
            {
                var go = new GameObject("CompetitionManager");
                go.AddComponent<CompetitionController>();
            }
            return instance;
        }
    }

    private float runTime;
    public float WinnerTime
    {
        get
        {
            return winnerTime;
        }
        set
        {
            // Only a faster time is kept. Because winnerTime starts at float.MaxValue, the first
            // finite time replaces it and pops the result text, e.g. 9.876 shows "Your Result:
            // 9.876s".
            if (value < winnerTime)
            {
                winnerTime = value;
                CommandTextText = "Nice!\nYour Result: " + winnerTime.ToString("N3") + "s";
            }
        }
    }

    private float winnerTime = float.MaxValue;
    private float playerSpeed;
    [SerializeField]
    private string[] starterCommands;
    [SerializeField]
    private TextMeshProUGUI commandText;
    [SerializeField]
    private TextMeshProUGUI timerText;
    [SerializeField]
    private TextMeshProUGUI speedometerText;
    [SerializeField]
    private TextMeshProUGUI bestTimeText;
    [HideInInspector]
    public float reaction;
    [HideInInspector]
    public bool runDefault;
    [HideInInspector]
    public List<float> runRecord = new List<float>();

    public bool CanRun
    {
        get;
        set;
    }

    public float RunTime
    {
        get
        {
            return runTime;
        }
        set
        {
            runTime = value;
            timerText.SetText(runTime.ToString("N3") + "s");
        }
    }

    public float PlayerSpeed
    {
        get
        {
            return playerSpeed;
        }
        set
        {
            playerSpeed = value;
            speedometerText.SetText(playerSpeed.ToString("N1") + "km/h");
        }
    }

    private float bestTime = float.MaxValue;
    public float BestTime
    {
        get
        {
            return bestTime;
        }
        set
        {
            bestTime = value;
            bestTimeText.SetText(bestTime.ToString("N3") + "s");
        }
    }

    public string CommandTextText
    {
        set
        {
            // The object is switched off and on before the text is set, so each message restarts
            // it before the Pop trigger fires.
            commandText.gameObject.SetActive(false);
            commandText.gameObject.SetActive(true);
            commandText.SetText(value);
            commandText.GetComponent<Animator>().SetTrigger("Pop");
        }
    }

    void Awake()
    {
        // instance is set before Instance is read, so the getter returns this object instead of
        // building another. Load returns false only when the save file is missing, which marks a
        // first run.
        instance = this;
        if (!Instance.Load(ref reaction, ref runRecord))
            runDefault = true;
    }

    // Start is called before the first frame update
    void Start()
    {
        CanRun = false;
        if(runDefault)
        bestTimeText.SetText("Nan");
        StartCounting();
    }

    // Update is called once per frame
    void Update()
    {
        if(CanRun)
            RunTime += Time.deltaTime;
    }

    public void StartCounting()
    {
        Timing.RunCoroutine(WaitForRun());
    }

    IEnumerator<float> WaitForRun()
    {

        // The loop has four one-second steps. After 1, 2 and 3 seconds the next starter command
        // pops up, and after 4 seconds the text is hidden and running is allowed. starterCommands
        // needs at least three entries.
        for (int i = 0; i < 4; i++)
        {
            yield return Timing.WaitForSeconds(1f);
            if (i < 3)
            {
                CommandTextText = starterCommands[i];
            }
            else 
            {
                commandText.gameObject.SetActive(false);
            }
        }
        
        CanRun = true;
    }

    public void Save(float reaction, List<float> runRecord)
    {
        RunData data = new RunData();
        // The saved best time comes from the field, not from a parameter, so BestTime must hold
        // the current record before saving.
        data.bestTime = bestTime;
        data.reaction = reaction;
        data.runRecord = runRecord;
        // File.Create replaces any earlier file. The layout is a float best time, a float
        // reaction, an int count (-1 for a null list), then count floats; two recorded values make
        // 4+4+4+8 = 20 bytes.
        using (BinaryWriter writer = new BinaryWriter(File.Create(Application.persistentDataPath + "/recordedRun.dat")))
        {
            writer.Write(data.bestTime);
            writer.Write(data.reaction);
            writer.Write(data.runRecord != null ? data.runRecord.Count : -1);
            if (data.runRecord != null)
            {
                for (int i = 0; i < data.runRecord.Count; i++)
                {
                    writer.Write(data.runRecord[i]);
                }
            }
        }
    }

    public bool Load(ref float reaction, ref List<float> runRecord)
    {
        if (System.IO.File.Exists(Application.persistentDataPath + "/recordedRun.dat"))
        {
            RunData data = new RunData();
            using (BinaryReader reader = new BinaryReader(File.Open(Application.persistentDataPath + "/recordedRun.dat", FileMode.Open)))
            {
                data.bestTime = reader.ReadSingle();
                data.reaction = reader.ReadSingle();
                // A count of -1 leaves runRecord null, mirroring Save. A file shorter than its
                // count promises makes the reader throw.
                int count = reader.ReadInt32();
                if (count >= 0)
                {
                    data.runRecord = new List<float>();
                    for (int i = 0; i < count; i++)
                    {
                        data.runRecord.Add(reader.ReadSingle());
                    }
                }
            }

            // Going through the BestTime setter also updates the label, so bestTimeText must
            // already be assigned when Awake calls Load.
            BestTime = data.bestTime;
            reaction = data.reaction;
            runRecord = data.runRecord;
            return true;
        }
        return false;
    }

    public void ReloadLevel()
    {
        // Loads the scene at build index 1, replacing all loaded scenes.
        UnityEngine.SceneManagement.SceneManager.LoadScene(1);
    }
}
