using UnityEngine;

/// <summary>
/// buttonDown 0 shows the main panel, 1 the store panel.
/// </summary>
public class ChangePanel : MonoBehaviour {

	public GameObject mainPanel;
	public GameObject storePanel;
	public int buttonDown;

	void Update () {
		if (buttonDown == 0) {
			mainPanel.SetActive (true);
			storePanel.SetActive (false);
		} else if (buttonDown == 1) {
			mainPanel.SetActive (false);
			storePanel.SetActive (true);
		}
	}
}
