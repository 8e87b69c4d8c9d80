using UnityEngine;

/// <summary>
/// The guardian card of the store panel. A click shows the next guardian (6 wraps to 1) and makes
/// it the current player; a nonzero introductionChange rewrites the label with that guardian's
/// records once.
/// </summary>
public class UIGuardian : MonoBehaviour {

	public int select;
	public int introductionChange;

	UILabel uiLabel;

	void Start () {
		uiLabel = GetComponent<UILabel> ();
		select = PlayerPrefs.GetInt ("CurrentPlayer");
		introductionChange = select;
	}

	void Update () {
		if (introductionChange != 0) {
			uiLabel.text = "Guardian 0" + introductionChange
				+ "\nSkill Lv " + PlayerPrefs.GetInt ("Skill0" + introductionChange)
				+ "\nBest " + PlayerPrefs.GetInt ("Score0" + introductionChange)
				+ "\nTrophy " + PlayerPrefs.GetInt ("Player0" + introductionChange + "Trophy");
			introductionChange = 0;
		}
	}

	void OnClick () {
		if (select >= 6)
			select = 1;
		else
			select++;
		PlayerPrefs.SetInt ("CurrentPlayer", select);
		introductionChange = select;
	}
}
