/*
 * Each click toggles ChangePanel.buttonDown: 0 becomes 1, and any other value becomes 0.
 */
using UnityEngine;

public class ToggleStore : MonoBehaviour {

	public ChangePanel changePanel;

	void OnClick ()
	{
		if (changePanel.buttonDown == 0)
			changePanel.buttonDown = 1;
		else
			changePanel.buttonDown = 0;
	}
}
