/*
 * Base controller for a race between two players or one player and ghosts. Awake registers the
 * singleton, reads the shared result holder, shows the right runners and fades out the opening
 * crowd sound. For timed races, Start launches a countdown coroutine that moves the judge and
 * every runner Animator through the starting commands and then sets CanRun. After that, Update
 * advances the shared clock and freezes each player's time at finish, and a false start stops the
 * countdown through its stored handle. Finishing leads either to a scene reload for the next turn
 * or attempt, or to GoToGameOver, which fills GameOverDataStorage through AddPlayerResult and
 * SortResults and shows the results.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using MovementEffects;
using TMPro;

public abstract class CompetitionControllerTrack : MonoBehaviour
{
    private static CompetitionControllerTrack instance;
    public UICompetition ui;
    public CameraController cameraMan;
    /// <summary>
    /// Scales metres to scene units. Start multiplies it by 9.81, so the default 0.14222 gives a
    /// gravity of about 1.395.
    /// </summary>
    public float inGameMeter = 0.14222f;
    [HideInInspector]
    public float gravity;
    public Vector2 windForce = new Vector2(0f, 0f);
    public Transform meta;

    /// <summary>
    /// Set to true on the GetSet step of the countdown, the last stage before the start signal.
    /// </summary>
    private bool isInLastCountdownStage;
    public TextMeshProUGUI JudgeText;
    public Animator JudgeAnimatorController;
    public bool isTechnical;


    private float runTime;
    private float playerSpeed;
    [SerializeField]
    private string[] starterCommands;
    [HideInInspector]
    public float reaction;
    [HideInInspector]
    public bool runDefault;
    [HideInInspector]
    public List<float> speedRecord = new List<float>();

    //default atempt number of 100 meters
    [SerializeField]
    protected int maxAttempts = 3;

    [SerializeField]
    protected Animator p1;
    [SerializeField]
    protected Animator p2;
    [SerializeField]
    protected Animator[] ghosts;

    
    protected bool p1Finished;
    protected bool p2Finished;
    // The running countdown, so a false start can stop it.
    protected IEnumerator<float> countdown;

    [HideInInspector]
    public bool HasFailed;

    protected BehavioursHolderData behavioursHolder;
    protected ResultHolder resultHolder;

    [HideInInspector]
    public GameOverData GameOverDataStorage;
    /// <summary>
    /// Each player's shown time, where -1 means no time. In a one-player race, p2Time is set back
    /// to -1 at the finish.
    /// </summary>
    private float p1Time = -1;
    private float p2Time = -1;


    public static CompetitionControllerTrack Instance
    {
        get
        {
            if (instance == null)
            {
                var go = new GameObject("CompetitionManager");
                go.AddComponent<CompetitionControllerTrack>();
            }
            return instance;
        }
    }

    public bool CanRun
    {
        get;
        set;
    }

    public bool IsInLastCountdownStage
    {
        get{ return isInLastCountdownStage; }
    }


    public void IsInLastCountdownStageSet(bool isInLastCountdownStage)
    {
        this.isInLastCountdownStage = isInLastCountdownStage;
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
        }
    }


    [HideInInspector]
    public bool hasAnyoneFinished
    {
        get
        {
            if (p1Finished || p2Finished)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }


    public virtual void Awake()
    {
        instance = this;
        // The result holder supplies P1Turn, the attempt count and stored results, so it is read
        // before SetPlayers uses P1Turn.
        resultHolder = ResultHolder.Instance;
        behavioursHolder = resultHolder.BehavioursHolder;
        ui.SetUI();
        SetPlayers();
        AudioController.Instance.PlaySoundWithSmoothMute(AudioController.Instance.crowdBegining, baseVolume: 1, targetVol: 0, duration: 3.5f);
    }

    void OnDisable()
    {
        // Silences the opening crowd clip if the 3.5-second fade started in Awake has not finished
        // when this controller is disabled.
        AudioController.Instance.crowdBegining.volume = 0;
    }

    public virtual void Start()
    {
        Debug.Log("CCT");
        CanRun = false;
        gravity = 9.81f * inGameMeter;
        EasterEggsController.Instance.AssignEasterEggs(GameState.CurrentDiscipline);
        // Technical disciplines get no countdown from Start. The judge's Technical parameter is 0
        // only for non-technical disciplines other than swimming.
        if (!isTechnical)
        {
            if (GameState.CurrentDiscipline != Discipline.Swimming)
            {
                JudgeAnimatorController.SetInteger("Technical", 0);
            }
            else
            {
                JudgeAnimatorController.SetInteger("Technical", 1);
            }
            
            StartCounting();
        }
        else
        {
            JudgeAnimatorController.SetInteger("Technical", 1);
        }
    }

    /// <summary>
    /// Each Animator's parent object is the runner that gets shown or hidden. With two players, a
    /// technical discipline shows only the runner whose turn it is and a timed race shows both,
    /// with ghosts hidden. With one player, p1 and every ghost are shown.
    /// </summary>
    void SetPlayers()
    {
        if (GameState.Is2PlayerGame)
        {
            p1.transform.parent.gameObject.SetActive(true);
            if (isTechnical)
            {
                if (resultHolder.P1Turn)
                {
                    p1.transform.parent.gameObject.SetActive(true);
                    p2.transform.parent.gameObject.SetActive(false);
                }
                else
                {
                    p1.transform.parent.gameObject.SetActive(false);
                    p2.transform.parent.gameObject.SetActive(true);
                }
            }
            else
            { 
                p1.transform.parent.gameObject.SetActive(true);
                p2.transform.parent.gameObject.SetActive(true);
            }
            if (!(ghosts.Length == 0))
            {
                for (int i = 0; i < ghosts.Length; i++)
                {
                    ghosts[i].transform.parent.gameObject.SetActive(false);
                }
            }
            
        }
        else
        {
            p1.transform.parent.gameObject.SetActive(true);
            p2.transform.parent.gameObject.SetActive(false);
            
            if (!(ghosts.Length == 0))
            {
                for (int i = 0; i < ghosts.Length; i++)
                {
                    ghosts[i].transform.parent.gameObject.SetActive(true);
                }
            }
            
        }
        
    }

    public virtual void Update()
    {
        if (CanRun)
        {
            RunTime += Time.deltaTime;
            // Each player's time follows the shared clock until its finished flag is set, which
            // freezes it at the finish value.
            if (!p1Finished)
            {
                p1Time = RunTime;
            }
            if (!p2Finished)
            {
                p2Time = RunTime;
            }
            // After a false start the timer display stops changing.
            if(!HasFailed)
                ui.SetTimer(p1Time, p2Time);
        }
    }

    public virtual void StartCounting()
    {
        // Keeping the coroutine handle lets CallFallstart stop the countdown midway.
        countdown = Timing.RunCoroutine(WaitForRun());
    }

    public virtual IEnumerator<float> CallFallstart(bool isPlayer2)
    {
        if (isPlayer2)
        {
            ExperienceController.Instance.NumberOfPlayer2Fails++;
        }
        else
        {
            ExperienceController.Instance.NumberOfPlayer1Fails++;
        }
        JudgeText.text = "FALSE START!";
        JudgeAnimatorController.SetTrigger("FalseStart");
        AudioController.Instance.PlayFalseStartSound();
        Timing.KillCoroutine(countdown);
        ui.SlideOut();
        // Fail counts are summed over both players. Below three, the race restarts after 2.5
        // seconds through the flag transition for the player who failed. At three, nothing is
        // scheduled here, and GoToGameOver turns the total into 999-second results.
        if (ExperienceController.Instance.NumberOfPlayer1Fails + ExperienceController.Instance.NumberOfPlayer2Fails < 3)
        {
            Timing.CallDelayed(2.5f, () => FlagReloadController.Instance.MakeTransition(isPlayer2));

        }
        yield return Timing.WaitForSeconds(0);
    }

    IEnumerator<float> WaitForRun()
    {
        Debug.Log(Environment.StackTrace);
        // The loop has four 1.5-second steps, and step 0 only waits. Step 1 shows
        // starterCommands[0], plays the countdown sound with 1.0 and sends OnYourMarks to the
        // judge and runners. Step 2 shows starterCommands[1], uses 1.05 and sends GetSet. Step 3
        // fires the judge's Go.
        for (int i = 0; i < 4; i++)
        {
            yield return Timing.WaitForSeconds(1.5f);
            if (i != 0)
            {
                if (i < 3 && !HasFailed)
                {
                    AudioController.Instance.PlayCountdown(1 + (i - 1) * 0.05f);
                }
                if (i < 3)
                {
                    JudgeText.text = starterCommands[i - 1];
                    if (JudgeAnimatorController != null)
                    {
                        switch (i)
                        {
                            case 1:
                                JudgeAnimatorController.SetTrigger("OnYourMarks");
                                break;
                            case 2:
                                JudgeAnimatorController.SetTrigger("GetSet");
                                break;
                            case 3:
                                JudgeAnimatorController.SetTrigger("Go");
                                break;
                        }
                    }
                }
                else
                {
                    JudgeAnimatorController.SetTrigger("Go");
                }
            }
            switch (i) {
                case 1:
                    p1.SetTrigger("OnYourMarks");
                    p2.SetTrigger("OnYourMarks");
                    for (var j = 0; j < ghosts.Length; j++)
                    {
                        ghosts[j].SetTrigger("OnYourMarks");
                    }
                    break;
                case 2:
                    p1.SetTrigger("GetSet");
                    p2.SetTrigger("GetSet");
                    for (var j = 0; j < ghosts.Length; j++)
                    {
                        ghosts[j].SetTrigger("GetSet");
                    }
                    isInLastCountdownStage = true;
                    break;
            }
                  
        }
        // Six seconds in, running starts only if no false start was flagged. The third starter
        // command is shown with the shot.
        if (!HasFailed)
        {
            CanRun = true;
            
            AudioController.Instance.PlayCrowdLoop();

            JudgeText.text = starterCommands[2];
            if (JudgeAnimatorController != null)
            {
                JudgeAnimatorController.SetTrigger("Go");
                AudioController.Instance.PlayShot();
            }

            yield return Timing.WaitForSeconds(1);
        }
    }

    public virtual void PlayerReachedGoal(bool isPlayer2)
    {

        // With two players, the race goes on until both have finished, and each finisher's time is
        // fixed at the current clock value. With one player, the first finish ends the race at
        // once.
        if (GameState.Is2PlayerGame)
        {
            if (isPlayer2)
            {
                p2Finished = true;
                p2Time = RunTime;
            }
            else
            {
                p1Finished = true;
                p1Time = RunTime;
            }

            if (p1Finished && p2Finished)
            {
                CanRun = false;
                ui.SlideOut();
                StartCoroutine(GoToGameOver(3f));
            }

        }

        else
        {
            p1Finished = true;
            p1Time = RunTime;
            p2Time = -1;
            CanRun = false;
            ui.SlideOut();
            StartCoroutine(GoToGameOver(3f));
        }

    }

    public virtual void PlayerCompletedAttempt(bool isPlayer2)
    {
        // 2 player game swaps turns, if player 2 has finished we end attempt
        // increment the attempt count
        if (GameState.Is2PlayerGame)
        {
            // In a two-player game the turn flips after every attempt, but the attempt counter
            // advances only after player 2, so one attempt covers both turns.
            resultHolder.P1Turn = !resultHolder.P1Turn;

            if (isPlayer2)
            {
                resultHolder.AddPlayerResult(p2.transform.parent.GetComponent<BasePlayerController>().result, isPlayer2);

                resultHolder.IncrementAttempt();

                // The game ends once IncrementAttempt pushes CurrentAttempt past maxAttempts.
                // Otherwise the active scene is reloaded by name, replacing all loaded scenes, and
                // build index 1 is added on top.
                if (resultHolder.CurrentAttempt > maxAttempts)
                {
                    StartCoroutine(GoToGameOver(3f));
                }
                else
                {
                    SceneManager.LoadScene(SceneManager.GetActiveScene().name);
                    SceneManager.LoadSceneAsync(1, LoadSceneMode.Additive);
                }
            }
            else
            {
                resultHolder.AddPlayerResult(p1.transform.parent.GetComponent<BasePlayerController>().result, isPlayer2);
                SceneManager.LoadScene(SceneManager.GetActiveScene().name);
                SceneManager.LoadSceneAsync(1, LoadSceneMode.Additive);
            }
        }

        // Single player case 
        // add result
        // increment the attempt count to determine whether game should end or not
        else
        {
            resultHolder.AddPlayerResult(p1.transform.parent.GetComponent<BasePlayerController>().result, isPlayer2);

            resultHolder.IncrementAttempt();

            if (resultHolder.CurrentAttempt > maxAttempts)
            {
                StartCoroutine(GoToGameOver(3f));
            }
            else
            {
                SceneManager.LoadScene(SceneManager.GetActiveScene().name);
                SceneManager.LoadSceneAsync(1, LoadSceneMode.Additive);
            }
        }
    }

    

    public virtual IEnumerator GoToGameOver(float delay)
    {
        AudioController.Instance.PlayApplauseStart();
        ui.SlideOut();
        yield return new WaitForSeconds(delay);
        // Exactly three combined false starts gives each player 999 seconds. With two players, the
        // one with more fails is added first. SortResults moves a new entry ahead of equal times,
        // so at a 999 tie the player added second ranks higher.
        if (ExperienceController.Instance.NumberOfPlayer1Fails + ExperienceController.Instance.NumberOfPlayer2Fails == 3)
        {
            if (!GameState.Is2PlayerGame)
            {
                p1Time = 999;
                AddPlayerResult(isPlayer2: false);
            }
            else
            {
                p1Time = 999;
                p2Time = 999;
                if (ExperienceController.Instance.NumberOfPlayer1Fails > ExperienceController.Instance.NumberOfPlayer2Fails)
                {
                    AddPlayerResult(isPlayer2: false);
                    AddPlayerResult(isPlayer2: true);
                }
                else
                {
                    AddPlayerResult(isPlayer2: true);
                    AddPlayerResult(isPlayer2: false);
                }
            }
        }
        // Counters are cleared so the next race starts with no false starts. Without a GameOver
        // instance the scene reloads instead.
        ExperienceController.Instance.NumberOfPlayer1Fails = 0;
        ExperienceController.Instance.NumberOfPlayer2Fails = 0;
        if (GameOver.Instance != null)
        {
            GameOver.Instance.ShowGameOver(GameOverDataStorage);
        }
        else
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
    }

    public virtual void AddPlayerResult(bool isPlayer2)
    {
        // Each entry holds one time plus appearance values from Prefs; player 2 reads the keys
        // ending in _2.
        if (!isPlayer2)
        {
            GameOverDataStorage.CharactersResultDataSet.Add(new CharacterResultData(new List<float>() { p1Time }, Prefs.GetInt("Country"), Prefs.GetInt("Gender"), Prefs.GetInt("SkinColor")));
            if (GameOverDataStorage.CharactersResultDataSet.Count == 1)
            {
                GameOverDataStorage.Player1Position = 0;
            }
            else
            {
                GameOverDataStorage.Player1Position = SortResults();
                // Player 2, already in the list, moves down one place when player 1 goes ahead.
                if (GameState.Is2PlayerGame && GameOverDataStorage.Player2Position >= GameOverDataStorage.Player1Position)
                {
                    GameOverDataStorage.Player2Position++;
                }
            }
        }
        else
        {

            GameOverDataStorage.CharactersResultDataSet.Add(new CharacterResultData(new List<float>() { p2Time }, Prefs.GetInt("Country_2"), Prefs.GetInt("Gender_2"), Prefs.GetInt("SkinColor_2")));
            if (GameOverDataStorage.CharactersResultDataSet.Count == 1)
            {
                GameOverDataStorage.Player2Position = 0;
            }
            else
            {
                GameOverDataStorage.Player2Position = SortResults();
                // Player 1, already in the list, moves down one place when player 2 goes ahead.
                if (GameState.Is2PlayerGame && GameOverDataStorage.Player1Position >= GameOverDataStorage.Player2Position)
                {
                    GameOverDataStorage.Player1Position++;
                }
            }
        }
    }

    protected virtual void AddGhostResult(List<float> results, int country, int gender, int skinColor)
    {
        GameOverDataStorage.CharactersResultDataSet.Add(new CharacterResultData(results, country, gender, skinColor));

           // Sorting each new ghost keeps the list in ascending order of fastest time; the
           // returned position is not used here.
           if (GameOverDataStorage.CharactersResultDataSet.Count >= 2)
        {
            SortResults();
        }
    }


    /// <summary>
    /// Moves the last-added entry up past every earlier entry whose fastest time is equal or
    /// slower, then returns its index. An entry with no results counts as 99999. Example: fastest
    /// times 9.8, 10.2 and 10.5 plus a new 10.0 pass 10.5 and 10.2, stop at 9.8 and return 1.
    /// </summary>
    protected virtual int SortResults()
    {
        var fastestTime = 99999f;
        int index;
        // If the new entry stays last, this preset is returned. It is 3 with one player and 1 with
        // two, which matches the last index when the list holds four or two entries.
        if (!GameState.Is2PlayerGame)
        {
            index = 3;
        }
        else
        {
            index = 1;
        }

        for (int i = 0; i < GameOverDataStorage.CharactersResultDataSet[GameOverDataStorage.CharactersResultDataSet.Count - 1].Results.Count; i++)
        {
            if (fastestTime >= GameOverDataStorage.CharactersResultDataSet[GameOverDataStorage.CharactersResultDataSet.Count - 1].Results[i])
            {
                fastestTime = GameOverDataStorage.CharactersResultDataSet[GameOverDataStorage.CharactersResultDataSet.Count - 1].Results[i];
            }
        }
        var dataForRelocation = GameOverDataStorage.CharactersResultDataSet[GameOverDataStorage.CharactersResultDataSet.Count - 1];
        for (int j = GameOverDataStorage.CharactersResultDataSet.Count - 2; j >= 0; j--)
        {
            var thisFastestTime = 99999f;
            for (int i = 0; i < GameOverDataStorage.CharactersResultDataSet[j].Results.Count; i++)
            {

                if (thisFastestTime >= GameOverDataStorage.CharactersResultDataSet[j].Results[i])
                {
                    thisFastestTime = GameOverDataStorage.CharactersResultDataSet[j].Results[i];
                }
            }
            // The walk depends on the earlier entries being sorted already, and the first faster
            // entry ends it.
            if (thisFastestTime >= fastestTime)
            {
                GameOverDataStorage.CharactersResultDataSet.Remove(dataForRelocation);
                GameOverDataStorage.CharactersResultDataSet.Insert(j, dataForRelocation);
                index = j;
            }
            else
            {
                return index;
            }
        }
        return index;
    }

    public IEnumerator<float> ReloadScene()
    {
        // The flag transition is for the player whose turn is now current. Half a second later the
        // scene reloads as it does after an attempt.
        if (resultHolder.P1Turn)
        {
            FlagReloadController.Instance.MakeTransition(false);
        }
        else
        {
            FlagReloadController.Instance.MakeTransition(true);
        }
        yield return Timing.WaitForSeconds(.5f);
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        SceneManager.LoadSceneAsync(1, LoadSceneMode.Additive);
    }
}
