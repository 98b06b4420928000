/*
 * Plays the scene's shared sounds. Start adds one AudioSource per sound group and subscribes
 * handlers for win, fail, hit, radio, menu loop and "nice" events. Every handler except
 * PlayNiceSound returns early when GameData.isSound is false. Update drives timing by state: in
 * GAMEMENU it pauses the looping clip and fires a radio line every 15 seconds; in other states it
 * restarts the loop. footStep is called directly and cycles through step clips.
 */
using UnityEngine;

/**
 * 游戏场景里的声音控制
 */
public class GameSoundController2 : MonoBehaviour {

    public AudioClip fail;
    private AudioSource commonAudio;

    public AudioClip win;
    
    public AudioClip[] hit;

    private AudioSource hitAudio;
    
    public AudioClip[] radio;

    private AudioSource radioAudio;

    public AudioClip menuSound;

    private AudioSource menuSoundAudio;

    public AudioClip[] footStepClips;

    private AudioSource footStepAudio;

    public AudioClip[] nices;

    public AudioSource niceAudio;

    /**
     * 最后一次播放Radio的时间
     */
    private float PlayRadioTime;

	// Use this for initialization
	void Start () {
        // Each event group gets its own source so that, for example, a hit sound does not cut off
        // a win or fail clip.
        commonAudio = gameObject.AddComponent("AudioSource") as AudioSource;
        commonAudio.loop = false;
        commonAudio.playOnAwake = false;
        commonAudio.clip = win;
        commonAudio.volume = 1f;
        commonAudio.rolloffMode = AudioRolloffMode.Logarithmic;

        Messenger.AddListener("PlayFail", PlayFail);

        Messenger.AddListener("PlayWin", PlayWin);

        hitAudio = gameObject.AddComponent("AudioSource") as AudioSource;
        hitAudio.loop = false;
        hitAudio.playOnAwake = false;
        hitAudio.clip = hit[0];
        hitAudio.volume = 1f;
        hitAudio.rolloffMode = AudioRolloffMode.Logarithmic;

        Messenger.AddListener("PlayHit", PlayHit);

        radioAudio = gameObject.AddComponent("AudioSource") as AudioSource;
        radioAudio.loop = false;
        radioAudio.playOnAwake = false;
        radioAudio.clip = radio[0];
        radioAudio.volume = 1f;
        radioAudio.rolloffMode = AudioRolloffMode.Logarithmic;

        Messenger.AddListener("PlayRadio", PlayRadio);

        menuSoundAudio = gameObject.AddComponent("AudioSource") as AudioSource;
        // The only looping source. Update pauses and restarts it instead of letting it end.
        menuSoundAudio.loop = true;
        menuSoundAudio.playOnAwake = false;
        menuSoundAudio.clip = menuSound;
        menuSoundAudio.volume = 1f;
        menuSoundAudio.rolloffMode = AudioRolloffMode.Logarithmic;

        Messenger.AddListener("PlayMenuSoundAudio", PlayMenuSoundAudio);

        footStepAudio = gameObject.AddComponent("AudioSource") as AudioSource;
        footStepAudio.loop = false;
        footStepAudio.playOnAwake = false;
        footStepAudio.clip = footStepClips[0];
        footStepAudio.rolloffMode = AudioRolloffMode.Logarithmic;
        // footStepVolume is a field initializer, so it already holds 1 when Start runs.
        footStepAudio.volume = footStepVolume;

        niceAudio = gameObject.AddComponent("AudioSource") as AudioSource;
        niceAudio.loop = false;
        niceAudio.playOnAwake = false;
        niceAudio.clip = nices[0];
        niceAudio.volume = 1f;
        niceAudio.rolloffMode = AudioRolloffMode.Logarithmic;

        Messenger.AddListener("PlayNiceSound", PlayNiceSound);
	}

    public void PlayFail()
    {
        if (!GameData.isSound)
        {
            return;
        }
        commonAudio.clip = fail;
        commonAudio.Play();
    }

    public void PlayWin()
    {
        if (!GameData.isSound)
        {
            return;
        }
        commonAudio.clip = win;
        commonAudio.Play();
    }

    public void PlayHit()
    {
        if (!GameData.isSound)
        {
            return;
        }
        // Integer Random.Range excludes hit.Length, so any index of the array can be picked.
        hitAudio.clip = hit[Random.Range(0, hit.Length)];
        hitAudio.Play();
    }

    public void PlayRadio()
    {
        // The time is stamped before the checks, so a muted or out-of-menu call still restarts
        // Update's 15 second wait.
        PlayRadioTime = Time.time;

        if (!GameData.isSound || GameData.gameState != GameState.GAMEMENU)
        {
            return;
        }

        radioAudio.clip = radio[Random.Range(0, radio.Length)];
        radioAudio.Play();
    }

    public void PlayMenuSoundAudio()
    {
        if (!GameData.isSound)
        {
            return;
        }
        menuSoundAudio.Play();
    }

    private float footStepVolume = 1f;
	// Update is called once per frame
	void Update () {

        if (GameData.gameState == GameState.GAMEMENU)
        {
            if (menuSoundAudio.isPlaying)
            {
                menuSoundAudio.Pause();
            }

            // A zero time means no radio line has played yet. The first line is scheduled 5
            // seconds out, and stamping now stops later frames from scheduling it again. After
            // that, each PlayRadio restamps the time, giving one line every 15 seconds.
            if (PlayRadioTime == 0)
            {
                Invoke("PlayRadio", 5f);
                PlayRadioTime = Time.time;
            }
            else if ((Time.time - PlayRadioTime) >= 15)
            {
                PlayRadio();
            }
        }
        else
        {
            if (!menuSoundAudio.isPlaying && GameData.isSound)
            {
                menuSoundAudio.Play();
            }
        }
	}

    private int index = 0;
    private int st = 1;
    /// <summary>
    /// Advances only when the previous step has finished. The index bounces 0,1,2,3,2,1,0,1…, so
    /// footStepClips needs at least four entries.
    /// </summary>
    public void footStep()
    {
        if (!GameData.isSound)
        {
            return;
        }
        if (!footStepAudio.isPlaying)
        { 
            footStepAudio.clip = footStepClips[index];
            footStepAudio.Play();

            if (index >= 3)
            {
                st = -1;
            }
            else if (index <= 0)
            {
                st = 1;
            }
            index += st;
        }
    }

    public void PlayNiceSound()
    {
        niceAudio.clip = nices[Random.Range(0, nices.Length)];
        niceAudio.Play();
    }
}
