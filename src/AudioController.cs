/*
 * Keeps one persistent object that owns the game's sound sources and gives gameplay code one
 * method per effect. Awake keeps the first instance and silences the listener. Start applies the
 * saved sound preference through the mixer's exposed volume parameters, and 0.25 s later restores
 * the listener and starts the menu music. Music and crowd fades run as coroutines on unscaled
 * time, while PlaySoundWithSmoothMute uses the MovementEffects Timing scheduler and the shared
 * timing fields. Several effects pick a variant at random or alternate, and a pool of sources lets
 * experience sounds overlap.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;
using MovementEffects;
using System.Collections.Generic;

public class AudioController : MonoBehaviour
{
    /// <summary>
    /// Handle to the surviving instance, assigned in Awake, so it is null until the first Awake has
    /// run.
    /// </summary>
    public static AudioController Instance;

    /// <summary>
    /// The mixer's exposed parameters "SfxVolume", "MusicVolume", "SlowMoPitch" and "SlowMoLowpass"
    /// are set by name, so they must exist in the mixer asset with exactly these names.
    /// </summary>
    [Header("Audio manager that controls the volume of stuff")]
    public AudioMixer audioMixer;

    [Space]
    [Header("Background music")]
    public AudioSource musicIntro;

    public AudioSource musicLoop;

    [Space]
    [Header("Other audio sound clips")]
    public AudioSource gameOverNeutral;

    public AudioSource gameOverWin;

    public AudioSource countdown;

    public AudioSource buttonClick;

    public AudioSource photo1;

    public AudioSource photo2;

    public AudioSource photo3;

    public AudioSource shot;

    public AudioSource stampLeft;

    public AudioSource stampRight;

    public AudioSource jumpMan;

    public AudioSource jumpWoman;

    public AudioSource crowdBegining;

    public AudioSource crowdLoop;

    public AudioSource falseStart;

    public AudioSource hurdlesFail;

    public AudioSource hurdlesManFail1;

    public AudioSource hurdlesManFail2;

    public AudioSource hurdlesWomanFail1;

    public AudioSource hurdlesWomanFail2;

    public AudioSource swimSlide;

    public AudioSource swimHitWater;

    public AudioSource addWeight;

    public AudioSource minWeight;

    public AudioSource toLift;

    public AudioSource lift;

    public AudioSource hold;

    public AudioSource toLiftWoman;

    public AudioSource liftWoman;

    public AudioSource holdWoman;

    public AudioSource applauseStart;

    public AudioSource applause;

    public AudioSource hitOnFloor;

    public AudioSource timeSignalOne;

    public AudioSource timeSignalTwo;

    public AudioSource javelinHit1;

    public AudioSource javelinHit2;

    public AudioSource javelinFlyLoop;

    public AudioSource javelinThrow1;

    public AudioSource javelinThrow2;

    public AudioSource whistleStart;

    public AudioSource longJumpLanding;

    public AudioSource longJumpMan1;

    public AudioSource longJumpMan2;

    public AudioSource longJumpWoman1;

    public AudioSource bonusExp;

    public AudioSource bonusMedal;

    /// <summary>
    /// Interchangeable sources for the experience-gained sound; PlayExpAdded needs at least one
    /// element.
    /// </summary>
    public AudioSource[] expAddedPool;

    public AudioSource parrotSquawk;

    public AudioSource fart;

    public AudioSource alienEasterEgg;

    public AudioSource angleChangeSound;

    public AudioSource lockerTap;

    public AudioSource lockerOpen;

    public AudioSource lockerClose;

    public AudioSource randomSwipe;

    /// <summary>
    /// PlayStamp's toggle: false means the next stamp plays on the left, so the first call after
    /// load plays stampLeft.
    /// </summary>
    private bool wasLeftSoundPlayed = false;

    /// <summary>
    /// Fade clock for PlaySoundWithSmoothMute and SmoothMuteSound: it holds the start time of the
    /// most recent fade begun there, and every callback reads this one shared value.
    /// </summary>
    private float startTime;
    private float timeSinceStarted;
    private float percentageProgress;



    void Awake()
    {
        // Any later copy, for example from reloading a scene that holds this object, destroys its
        // whole GameObject and returns before DontDestroyOnLoad.
        if (Instance != null && Instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        else
        {
            Instance = this;
        }

        DontDestroyOnLoad(this.gameObject);

        // The listener stays silent until EnableAudio, so nothing is heard before the saved mute
        // preference reaches the mixer.
        AudioListener.volume = 0;
    }

    void Start()
    {
        CheckAudioSettings();
    }

    /// <summary>
    /// Mute and unmute both save the preference, so this also writes back the value it just read.
    /// </summary>
    void CheckAudioSettings()
    {
        if (Prefs.GetBool("AudioSound"))
        {
            UnmuteSound();
        }
        else
        {
            MuteSound();
        }

        // Restoring the listener and starting the music waits 0.25 s, until after the preference
        // has been applied.
        Invoke("EnableAudio", 0.25f);
    }

    void EnableAudio()
    {
        AudioListener.volume = 1;

        PlayMusicMainMenu();
    }

    /// <summary>
    /// Stops the crowd and the music, restarts the intro, and schedules the loop to start after the
    /// intro's length. For example, a 12 s intro means the loop starts 12 s later. Then fades the
    /// loop's volume to 1 over 1 s.
    /// </summary>
    public void PlayMusicMainMenu()
    {
        crowdLoop.Stop();
        musicLoop.Stop();

        musicLoop.Stop();

        musicIntro.Play();
        musicLoop.PlayDelayed(musicIntro.clip.length);

        SetMusicVolumeSmooth(1f, 1f);
    }


    
    public void UnmuteSound()
    {
        // 0 dB leaves both groups at the mixer's unattenuated level. The -100 used in MuteSound is
        // far enough below to be silent in practice.
        audioMixer.SetFloat("SfxVolume", 0f);
        audioMixer.SetFloat("MusicVolume", 0f);

        Prefs.SetBool("AudioSound", true);
    }

    public void MuteSound()
    {
        audioMixer.SetFloat("SfxVolume", -100);
        audioMixer.SetFloat("MusicVolume", -100);

        Prefs.SetBool("AudioSound", false);
    }

    //GAME OVER - WIN
    public void PlayGameOverWin()
    {
        gameOverWin.Play();
    }

    //GAME OVER - LOSE
    public void PlayGameOverNeutral()
    {
        gameOverNeutral.Play();
    }

    public void PlayPhoto()
    {
        // With a value from 0 to 1: above 0.67 plays photo1, above 0.33 up to 0.67 plays photo2,
        // and the rest plays photo3, about a third each.
        float random = Random.Range(0f, 1f);

        if (random > 0.67f)
        {
            photo1.Play();
        }
        else if (random > 0.33f)
        {
            photo2.Play();
        }
        else
        {
            photo3.Play();
        }
    }

    public void PlayButtonClick()
    {
        buttonClick.Play();
    }

    public void SetMusicVolumeSmooth(float targetVol, float duration)
    {
        // Only the loop source is faded; the intro keeps its own volume.
        StartCoroutine(SmoothVolume(musicLoop, targetVol, duration));
    }

    /// <summary>
    /// Lerps from the volume read at the start toward the target, using t/duration as the fraction.
    /// Mathf.Lerp clamps, so a last step past the duration still lands exactly on the target.
    /// Unscaled delta keeps the fade going while game time is paused or slowed. Example: start 1,
    /// target 0.4, duration 2 gives 0.7 after 1 s. A duration of 0 or less skips the loop and
    /// leaves the volume unchanged.
    /// </summary>
    IEnumerator SmoothVolume(AudioSource source, float targetVol, float duration)
    {
        float startVol = source.volume;

        float t = 0f;

        while (t < duration)
        {
            t += Time.unscaledDeltaTime;

            source.volume = Mathf.Lerp(startVol, targetVol, t / duration);

            yield return null;
        }
    }


    public void StopMusic()
    {
        musicLoop.Stop();
    }



    //COUNTDOWN
    public void PlayCountdown(float pitch)
    {
        // The pitch stays on the source after the call, so later plays keep it until it is set
        // again.
        countdown.pitch = pitch;
        countdown.Play();
    }

    public void CancelAllEffects()
    {
        // Resets the slow-motion parameters to neutral: pitch 1 and a 22000 Hz low-pass cutoff,
        // near the top of human hearing, so the filter barely changes the sound.
        audioMixer.SetFloat("SlowMoPitch", 1);
        audioMixer.SetFloat("SlowMoLowpass", 22000);
    }

    public void PlayShot()
    {
        shot.Play();
    }

    /// <summary>
    /// The left and right stamps play in turn.
    /// </summary>
    public void PlayStamp()
    {
        if (wasLeftSoundPlayed)
        {
            stampRight.Play();
        }
        else
        {
            stampLeft.Play();
        }
        wasLeftSoundPlayed = !wasLeftSoundPlayed;
    }

    public void PlayJump(Gender gender)
    {
        if (gender == Gender.Male)
        {
            jumpMan.Play();
        }
        else
        {
            jumpWoman.Play();
        }
    }

    public void PlayCrowdLoop()
    {
        // Resets to full volume because DecreaseCrowdVolume leaves the crowd at 0.4.
        crowdLoop.volume = 1f;
        crowdLoop.Play();
    }

    public void DecreaseCrowdVolume()
    {
        // Fades the crowd to 0.4 over 2 s of unscaled time.
        StartCoroutine(SmoothVolume(crowdLoop, 0.4f, 2f));
    }

    /// <summary>
    /// Sets the starting volume, plays the sound, then has Timing call SmoothMuteSound periodically
    /// for duration seconds. Each call lerps by the scaled time since startTime, clamped at the
    /// target. Example: base 1, target 0, duration 2 gives 0.75 after 0.5 s.
    /// </summary>
    public void PlaySoundWithSmoothMute(AudioSource source, float baseVolume, float targetVol, float duration)
    {
        startTime = Time.time;
        source.volume = baseVolume;
        source.Play();
        Timing.CallPeriodically(duration, Time.unscaledDeltaTime, () => { SmoothMuteSound(source, baseVolume, targetVol, duration); });
    }

    private void SmoothMuteSound(AudioSource source, float baseVolume, float targetVol, float duration)
    {
        timeSinceStarted = Time.time - startTime;
        percentageProgress = timeSinceStarted / duration;
        source.volume = Mathf.Lerp(baseVolume, targetVol, percentageProgress);
    }

    public void PlayFalseStartSound()
    {
        falseStart.Play();
    }

    public void PlayHurdlesFail(Gender gender)
    {
        if (gender == Gender.Male)
        {
            // Random.value above 0.5 splits evenly between the two variants; the javelin and long
            // jump methods use the same pattern.
            if(Random.value > 0.5f)
            {
                hurdlesManFail1.Play();
            }
            else
            {
                hurdlesManFail2.Play();
            }
        }
        else
        {
            if (Random.value > 0.5f)
            {
                hurdlesWomanFail1.Play();
            }
            else
            {
                hurdlesWomanFail2.Play();
            }
        }
    }

    public void PlaySwimSlide()
    {
        swimSlide.Play();
    }

    public void PlayHitWater()
    {
        swimHitWater.Play();
    }

    public void PlayAddWeight()
    {
        addWeight.Play();
    }

    public void PlayMinWeight()
    {
        minWeight.Play();
    }

    public void PlayToLift(bool man)
    {
        Debug.Log("audio controller is male: " + man);
        if (man)
        {
            toLift.Play();
        }
        else
        {
            toLiftWoman.Play();
        }
    }

    public void PlayLift(bool man)
    {
        if (man)
        {
            lift.Play();
        }
        else
        {
            liftWoman.Play();
        }
    }

    public void PlayHold(bool man)
    {
        if (man)
        {
            hold.Play();
        }
        else
        {
            holdWoman.Play();
        }
    }

    public void PlayApplauseStart()
    {
        applauseStart.Play();
    }

    public void PlayApplause()
    {
        applause.Play();
    }

    //GENERAL
    public void PlayHitOnFloor()
    {
        hitOnFloor.Play();
    }

    public void PlayTimeSignalOne()
    {
        timeSignalOne.Play();
    }

    public void PlayTimeSignalTwo()
    {
        timeSignalTwo.Play();
    }

    //JAVELIN
    public void PlayJavelinHit()
    {
        // The flight loop is stopped first so it does not keep sounding under the impact.
        javelinFlyLoop.Stop();
        if(Random.value > 0.5f)
        {
            javelinHit1.Play();
        }
        else
        {
            javelinHit2.Play();
        }
    }

    public void PlayJavelinFlyLoop()
    {
        javelinFlyLoop.Play();
    }

    public void PlayJavelinThrow()
    {
        if(Random.value > 0.5f)
        {
            javelinThrow1.Play();
        }
        else
        {
            javelinThrow2.Play();
        }
    }

    //LONGJUMP
    public void PlayWhistleStart()
    {
        whistleStart.Play();
    }

    public void PlayLongJump(Gender gender)
    {
        if(gender == Gender.Male)
        {
            if(Random.value > 0.5f)
            {
                longJumpMan1.Play();
            }
            else
            {
                longJumpMan2.Play();
            }
        }
        else
        {
            // Only one female variant exists, so there is no random choice here.
            longJumpWoman1.Play();
        }
    }

    public void PlayJumpLanding()
    {
        longJumpLanding.Play();
    }

    //BONUS
    public void PlayBonusExp()
    {
        bonusExp.Play();
    }

    public void PlayBonusMedal()
    {
        bonusMedal.Play();
    }

    public void PlayExpAdded()
    {
        // Plays the first idle source in the pool. When every source is busy, element 0 is played
        // again, which restarts it.
        for (int i = 0; i < expAddedPool.Length; i++)
        {
            if (!expAddedPool[i].isPlaying)
            {
                expAddedPool[i].Play();
                return;
            }
        }

        // Restarting element 0 cuts short whatever it was playing.
        expAddedPool[0].Play();
    }

    public void PlayParrotSquawk()
    {
        parrotSquawk.Play();
    }

    public void FartPlay()
    {
        fart.Play();
    }

    public void PlayAlienEasterEgg()
    {
        alienEasterEgg.Play();
    }

    public void PlayAngleChangeLoop()
    {
        angleChangeSound.Play();
    }

    public void StopAngleChangeLoop()
    {
        angleChangeSound.Stop();
    }

    public void PlayLockerTap()
    {
        lockerTap.Play();
    }

    public void PlayLockerOpen()
    {
        lockerOpen.Play();
    }

    public void PlayLockerClose()
    {
        lockerClose.Play();
    }

    public void PlayRandomSwipe()
    {
        randomSwipe.Play();
    }
}
