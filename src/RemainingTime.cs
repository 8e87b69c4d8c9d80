/*
 * Shows the minutes left until the gift or the rewarded ad, recomputed every frame as
 * GameControl's frequency setting minus its static elapsed-minute counter.
 */
using UnityEngine;

public class RemainingTime : MonoBehaviour {

	private GameControl gameControl;
	public bool isGift;
	public bool isRewardedAds;

	private UILabel uiLabel;

	// Use this for initialization
	void Start () {
		gameControl = GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<GameControl>();
		uiLabel = GetComponent<UILabel> ();
		
	}
	
	// Update is called once per frame
	void Update () {
		if (isGift) {
			uiLabel.text = gameControl.setGiftMinFrequency - GameControl.giftTimeMin + " min";
		}

		// When both flags are set, this text replaces the gift text in the same frame.
		if (isRewardedAds) {
			uiLabel.text = gameControl.setAdsMinFrequency - GameControl.rewardedAdsTimeMin + " min";
		}
	}
}
