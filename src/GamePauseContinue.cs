/*
 * Pauses time and fades the audio out when this object starts, and a click undoes both.
 */
using UnityEngine;

public class GamePauseContinue : MonoBehaviour
{
    void Start()
    {
        Time.timeScale = 0;
        MusicControl.audioOFF = true;
    }

    void OnClick()
    {
        Time.timeScale = 1;
        MusicControl.audioOFF = false;
    }
}
