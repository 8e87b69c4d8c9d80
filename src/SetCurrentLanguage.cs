/*
 * Saves languageName as the current language when clicked.
 */
using UnityEngine;

public class SetCurrentLanguage : MonoBehaviour
{
    public string languageName;

    void OnClick()
    {
        PlayerPrefs.SetString("CurrentLanguage", languageName);
    }
}
