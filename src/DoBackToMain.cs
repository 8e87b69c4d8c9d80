/*
 * Raises GameControl's doBackToMain flag when clicked.
 */
using UnityEngine;

public class DoBackToMain : MonoBehaviour {

	private GameControl gameControl;

	// Use this for initialization
	void Start () {
	
		gameControl = GameObject.Find("Main Camera").GetComponent<GameControl>();
	}

	void OnClick(){

		gameControl.doBackToMain = true;
	}
}
