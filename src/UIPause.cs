/*
 * Pause overlay for a running event. Pausing shows a CanvasGroup and sets Time.timeScale to 0, and
 * resuming reverses both; timeScale 0 also serves as the paused flag for the Escape key. Retry and
 * Home restore the global time scale and clear the fail counters before loading scenes, and the
 * audio button switches sound and refreshes its icon.
 */
using MovementEffects;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

public class UIPause : MonoBehaviour {

    public static UIPause Instance;

    public Image soundImage;
    public Sprite soundOnSprite;
    public Sprite soundOffSprite;

    public GameObject tutorialPopUp;
	public TextMeshProUGUI tutorialTitle;
    public GameObject[] tutorialDisciplines;

    public CanvasGroup canvasGroup;

    private void Awake()
    {
        // Unpausing on Awake hides the overlay and restores time even if the previous scene was
        // left paused.
        Instance = this;
		UnpauseGame();
    }

    private void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape retries once the game is over; otherwise it toggles pause.
            if(GameOver.Instance && GameOver.Instance.IsGameOver)
            {
	            ButtonRetry();
            }
            else if(Time.timeScale == 0)
            {
	           	UnpauseGame();
            }
            else
            {
	            PauseGame();
            }
        }   
    }

    //PAUSE
    public void PauseGame()
    {
        // The game cannot be paused over the game-over screen.
        if (GameOver.Instance && GameOver.Instance.IsGameOver)
        {
            return;
        }
        SetAudioSprites();
        
		canvasGroup.alpha = 1;
		canvasGroup.interactable = true;
		canvasGroup.blocksRaycasts = true;
		
		// timeScale is global and outlives scene loads, which is why Retry and Home set it back to
		// 1.
		Time.timeScale = 0;
		AudioController.Instance.PlayButtonClick();
    }

    //RESUME
    public void UnpauseGame()
    {
		canvasGroup.alpha = 0;
		canvasGroup.interactable = false;
		canvasGroup.blocksRaycasts = false;
		Time.timeScale = 1;
    }

    //SOUND
    private void SetAudioSprites()
    {
        if(Prefs.GetBool("AudioSound"))
        {
            soundImage.sprite = soundOnSprite;
        }
        else
        {
            soundImage.sprite = soundOffSprite;
        }
    }

    public void ButtonAudio()
    {
        if (Prefs.GetBool("AudioSound"))
        {
            AudioController.Instance.MuteSound();
        }
        else
        {
            AudioController.Instance.UnmuteSound();
        }

        SetAudioSprites();
    }

    public void ButtonRetry()
    {
		Time.timeScale = 1;
		// Reloads the active scene, then loads scene index 1 on top of it additively.
		SceneManager.LoadScene( SceneManager.GetActiveScene().name );
		SceneManager.LoadSceneAsync(1, LoadSceneMode.Additive);
		// False starts count toward the third only within one competition.
		ExperienceController.Instance.NumberOfPlayer1Fails = 0;
		ExperienceController.Instance.NumberOfPlayer2Fails = 0;
		
		if (ResourcesHolder.Instance.GetDisciplineData(GameState.CurrentDiscipline).isTechnical)
		{
			ResultHolder.Instance.ResetTechnicalCompetition(GameState.CurrentDiscipline);
		}
    }

	public void ButtonHome()
	{
		Time.timeScale = 1;
		GameState.SkipTapToStart = true;
		ExperienceController.Instance.NumberOfPlayer1Fails = 0;
		ExperienceController.Instance.NumberOfPlayer2Fails = 0;
		SceneManager.LoadScene(0);
		AudioController.Instance.PlayMusicMainMenu();
	}

    public void ButtonTutorial()
    {
        tutorialPopUp.SetActive(true);
        // tutorialDisciplines is indexed by the discipline's enum value, so its entries must
        // follow that order.
        tutorialDisciplines[(int)GameState.CurrentDiscipline].SetActive(true);
		tutorialTitle.text = ResourcesHolder.Instance.GetDisciplineData(GameState.CurrentDiscipline).DisciplineName;
    }

    public void ButtonCloseTutorial()
    {
        tutorialPopUp.SetActive(false);
        tutorialDisciplines[(int)GameState.CurrentDiscipline].SetActive(false);
    }

	public void ButtonClose()
	{
		UnpauseGame();
	}
}
