/*
 * Shows the skill button for the saved player number: 1 shows noSkill, 2 to 6 show the matching
 * skill object, and any other value shows none.
 */
using UnityEngine;

public class UISkillEnable : MonoBehaviour
{
    public GameObject noSkill;
    public GameObject skill02;
    public GameObject skill03;
    public GameObject skill04;
    public GameObject skill05;
    public GameObject skill06;

    void Start()
    {
        // GameControl stores 1 when the key is missing, so a fresh save shows noSkill.
        if (PlayerPrefs.GetInt("CurrentPlayer") == 1)
            noSkill.SetActive(true);
        else if(PlayerPrefs.GetInt("CurrentPlayer") == 2)
            skill02.SetActive(true);
        else if (PlayerPrefs.GetInt("CurrentPlayer") == 3)
            skill03.SetActive(true);
        else if (PlayerPrefs.GetInt("CurrentPlayer") == 4)
            skill04.SetActive(true);
        else if (PlayerPrefs.GetInt("CurrentPlayer") == 5)
            skill05.SetActive(true);
        else if (PlayerPrefs.GetInt("CurrentPlayer") == 6)
            skill06.SetActive(true);
    }
}
