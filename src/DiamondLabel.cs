/*
 * Shows the gain from a pickup, +2 or +1 depending on DoubleDiamond. The label is placed over the
 * player by mapping the world position to the screen and back into UI space.
 */
using UnityEngine;
using DG.Tweening;

public class DiamondLabel : MonoBehaviour {

	private UILabel uiLabel;
	private Transform target;

	// Use this for initialization
	void Start () {

		uiLabel = GetComponent<UILabel>();

		if(PlayerPrefs.GetInt("DoubleDiamond") == 1){
			uiLabel.text = "+ 2";
		}
		else{
			uiLabel.text = "+ 1";
		}
		target = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
		transform.position = UICamera.currentCamera.ScreenToWorldPoint(Camera.main.WorldToScreenPoint(target.position));
		// Flattens z to 0 after the camera conversion.
		transform.position = new Vector3(transform.position.x, transform.position.y, 0f);
	}
}
