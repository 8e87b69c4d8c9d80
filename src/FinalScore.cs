/*
 * Runs once in Start. It shows GameControl.score and saves it as both the overall best and the
 * current player's best when higher. It then awards a trophy tier by score band and picks an
 * epilogue in the stored language. Stored trophy levels only rise.
 */
using UnityEngine;

public class FinalScore : MonoBehaviour {

	public GameObject uiNewMark;
	public GameObject uiTrophy01;
	public GameObject uiTrophy02;
	public GameObject uiTrophy03;
	public UILabel uiEpilogue;
	string epilogue;

	UILabel uiLabel;

	// Use this for initialization
	void Start () {
		uiLabel = GetComponent<UILabel>();
		uiLabel.text = "" + GameControl.score;
		// PlayerPrefs.GetInt gives 0 for a missing key, so any positive first score sets a new
		// record.
		if (GameControl.score > PlayerPrefs.GetInt("HighestScore")) {
			uiNewMark.SetActive(true);
			PlayerPrefs.SetInt("HighestScore", GameControl.score);
		} 
		// Per-player keys join the stored player index to a prefix; for example, CurrentPlayer 2
		// gives Score02.
		if (GameControl.score > PlayerPrefs.GetInt("Score0" + PlayerPrefs.GetInt("CurrentPlayer"))) {
			PlayerPrefs.SetInt("Score0" + PlayerPrefs.GetInt("CurrentPlayer"), GameControl.score);
		}
		// Score bands are 301-650 for tier 1, 651-999 for tier 2, and 1000 and up for tier 3; 300
		// or less gets no trophy. Example: a score of 700 shows uiTrophy02 and raises a stored
		// level of 0 or 1 to 2.
		if (GameControl.score > 300 && GameControl.score <= 650){
			uiTrophy01.SetActive(true);
			if (PlayerPrefs.GetInt("Player0" + PlayerPrefs.GetInt("CurrentPlayer") + "Trophy") < 1) {
				PlayerPrefs.SetInt("Player0" + PlayerPrefs.GetInt("CurrentPlayer") + "Trophy", 1);
			}
			// Any language other than these three leaves uiEpilogue's text unchanged.
			if (PlayerPrefs.GetString("CurrentLanguage") == "en_US") {
					uiEpilogue.text = "Not bad !";
			} else if (PlayerPrefs.GetString("CurrentLanguage") == "zh_TW") {
					uiEpilogue.text = "還算是盡忠職守 !";
			} else if (PlayerPrefs.GetString("CurrentLanguage") == "zh_CN") {
					uiEpilogue.text = "还算是尽忠职守 !";
			}
		}
		else if (GameControl.score > 650 && GameControl.score <= 999){
			uiTrophy02.SetActive(true);
			if (PlayerPrefs.GetInt("Player0" + PlayerPrefs.GetInt("CurrentPlayer") + "Trophy") < 2) {
				PlayerPrefs.SetInt("Player0" + PlayerPrefs.GetInt("CurrentPlayer") + "Trophy", 2);
			}
			if (PlayerPrefs.GetString("CurrentLanguage") == "en_US") {
					uiEpilogue.text = "Awesome !";
			} else if (PlayerPrefs.GetString("CurrentLanguage") == "zh_TW") {
					uiEpilogue.text = "一騎當千當之無愧 !";
			} else if (PlayerPrefs.GetString("CurrentLanguage") == "zh_CN") {
					uiEpilogue.text = "一骑当千当之无愧 !";
			}
		}
		else if (GameControl.score > 999){
			uiTrophy03.SetActive(true);
			if (PlayerPrefs.GetInt("Player0" + PlayerPrefs.GetInt("CurrentPlayer") + "Trophy") < 3) {
				PlayerPrefs.SetInt("Player0" + PlayerPrefs.GetInt("CurrentPlayer") + "Trophy", 3);
			}
			if (PlayerPrefs.GetString("CurrentLanguage") == "en_US") {
					uiEpilogue.text = "Wow ! You are Legend !";
			} else if (PlayerPrefs.GetString("CurrentLanguage") == "zh_TW") {
					uiEpilogue.text = "你簡直是方糖界的傳奇 !";
			} else if (PlayerPrefs.GetString("CurrentLanguage") == "zh_CN") {
					uiEpilogue.text = "你简直是方糖界的传奇 !";
			}

		}
		else {
			if (PlayerPrefs.GetString("CurrentLanguage") == "en_US") {
					uiEpilogue.text = "Are you a guardian ?!";
			} else if (PlayerPrefs.GetString("CurrentLanguage") == "zh_TW") {
					uiEpilogue.text = "你真的是守護者嗎 ?!";
			} else if (PlayerPrefs.GetString("CurrentLanguage") == "zh_CN") {
					uiEpilogue.text = "你真的是守护者吗 ?!";
			}
		}
	}
}
