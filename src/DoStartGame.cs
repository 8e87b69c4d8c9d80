/*
 * Raises GameControl's doStartGame flag when clicked and removes the collider, so it fires only
 * once.
 */
using UnityEngine;

public class DoStartGame : MonoBehaviour {

	private GameControl gameControl;
	private BoxCollider2D trigger;

	// Use this for initialization
	void Start () {

		gameControl = GameObject.Find("Main Camera").GetComponent<GameControl>();
		trigger = GetComponent<BoxCollider2D>();
	}

	void OnClick(){

		gameControl.doStartGame = true;
		// Removing the collider blocks repeat clicks.
		Destroy(trigger);
	}
}
