/*
 * Drives one AudioSource from static request fields that other scripts set: bgmCall picks the
 * looping music, seCall plays one sound effect, audioOFF fades the volume and playerAudioOFF mutes
 * it. Update restarts the source whenever it stops, applies the volume fade through LerpVolume,
 * swaps the clip and consumes seCall.
 */
using UnityEngine;

public class MusicControl : MonoBehaviour
{
    public static bool playerAudioOFF;
    public static bool audioOFF;
    /// <summary>
    /// Values 1 to 8 map to the effects loaded in Start. Update plays the effect once and resets
    /// this to 0, so if two requests land in the same frame only the later one plays.
    /// </summary>
    public static int seCall;
    /// <summary>
    /// 0 plays the main menu music, 1 the game music and 2 the game-over music.
    /// </summary>
    public static int bgmCall;
    private float volumeTime;
    private bool audioOFFTemp;
    private AudioSource myAudioSource;
    public AudioClip mainBGM;
    public AudioClip gameBGM;
    public AudioClip gameOverBGM;
    private AudioClip clickSE;
    private AudioClip hitSE;
    private AudioClip boomSE;
    private AudioClip rushSE;
    private AudioClip diamondSE;
    private AudioClip iceSE;
    private AudioClip skillSE;
    private AudioClip skill03SE;

    void Start()
    {
        myAudioSource = GetComponent<AudioSource>();

        clickSE = Resources.Load<AudioClip>("SE/click");
        hitSE = Resources.Load<AudioClip>("SE/hit");
        boomSE = Resources.Load<AudioClip>("SE/boom");
        rushSE = Resources.Load<AudioClip>("SE/rush");
        diamondSE = Resources.Load<AudioClip>("SE/diamond");
        iceSE = Resources.Load<AudioClip>("SE/ice");
        skillSE = Resources.Load<AudioClip>("SE/skill");
        skill03SE = Resources.Load<AudioClip>("SE/skill03");
    }

    void Update()
    {
        // Restarts playback whenever it stops, which also starts a newly assigned clip.
        if (!myAudioSource.isPlaying)
            myAudioSource.Play();

        if (!playerAudioOFF)
        {
            if (!audioOFF)
            {
                LerpVolume();
                myAudioSource.volume = Mathf.Lerp(0, 1, volumeTime);
            }
            else
            {
                LerpVolume();
                myAudioSource.volume = Mathf.Lerp(1, 0, volumeTime);
            }
        }
        else
        {
            // Muting skips LerpVolume, so a fade does not advance while muted.
            myAudioSource.volume = 0;
        }

        if (bgmCall == 0)
            myAudioSource.clip = mainBGM;
        else if (bgmCall == 1)
            myAudioSource.clip = gameBGM;
        else if (bgmCall == 2)
            myAudioSource.clip = gameOverBGM;

        if (seCall == 1)
            myAudioSource.PlayOneShot(clickSE);
        else if (seCall == 2)
            myAudioSource.PlayOneShot(hitSE);
        else if (seCall == 3)
            myAudioSource.PlayOneShot(boomSE);
        else if (seCall == 4)
            myAudioSource.PlayOneShot(rushSE);
        else if (seCall == 5)
            myAudioSource.PlayOneShot(diamondSE);
        else if (seCall == 6)
            myAudioSource.PlayOneShot(iceSE);
        else if (seCall == 7)
            myAudioSource.PlayOneShot(skillSE);
        else if (seCall == 8)
            myAudioSource.PlayOneShot(skill03SE);

        seCall = 0;
    }

    /// <summary>
    /// Restarts the ramp from 0 whenever audioOFF has changed since the last call, then advances it
    /// by RealTime.deltaTime and caps it at 1. Update lerps the volume between 0 and 1 on this
    /// value, so a fade in or out spans one unit of that time.
    /// </summary>
    private void LerpVolume()
    {
        if (audioOFFTemp != audioOFF)
            volumeTime = 0;

        audioOFFTemp = audioOFF;
        volumeTime += RealTime.deltaTime;

        if (volumeTime >= 1)
            volumeTime = 1;
    }
}
