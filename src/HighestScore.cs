/*
 * Shows the saved HighestScore on this label, or 0 if none was saved.
 */
using UnityEngine;

public class HighestScore : MonoBehaviour
{
    private UILabel uiLabel;

    void Start()
    {
        uiLabel = GetComponent<UILabel>();
        uiLabel.text = "" + PlayerPrefs.GetInt("HighestScore");
    }
}
