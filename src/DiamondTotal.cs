/*
 * Adds the run's diamonds to the stored total, then shows that total with the gain.
 */
using UnityEngine;

public class DiamondTotal : MonoBehaviour {

	private UILabel uiLabel;

	// Use this for initialization
	void Start () {

		uiLabel = GetComponent<UILabel>();

		// The gain must be added before CurrentDiamond is read, so the total includes it.
		SoomlaManager.soomlaIns.GetDiamond(GameControl.getDiamond);
		uiLabel.text = SoomlaManager.soomlaIns.CurrentDiamond() + " (+" + GameControl.getDiamond + ")";
	}
}
