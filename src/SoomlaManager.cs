using UnityEngine;

/// <summary>
/// The diamond wallet. The balance lives in PlayerPrefs under "Diamond".
/// </summary>
public class SoomlaManager {

	public static SoomlaManager soomlaIns = new SoomlaManager();

	public void GetDiamond (int amount) {
		PlayerPrefs.SetInt ("Diamond", CurrentDiamond () + amount);
	}

	public int CurrentDiamond () {
		return PlayerPrefs.GetInt ("Diamond");
	}

	public void SpendDiamond (int amount) {
		PlayerPrefs.SetInt ("Diamond", CurrentDiamond () - amount);
	}
}
