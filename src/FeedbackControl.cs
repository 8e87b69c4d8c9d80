/*
 * Applies shared feedback requests each frame. Other code sets the static shakeCamera to 1, 2 or 3
 * for progressively stronger, longer shakes, or sets scoreFeedback; each flag is cleared once
 * handled. This object's position and Time.timeScale are each restored after 0.3 s away from their
 * rest values.
 */
using UnityEngine;
using DG.Tweening;

public class FeedbackControl : MonoBehaviour {

	public static int shakeCamera;
	public static bool scoreFeedback;
	Transform scoreTransform;
	float timer;
	float timeScaleTimer;


	// Update is called once per frame
	void Update () {

		// The score label is found by scene path once the counter passes 20 and is cached after
		// that.
		if (scoreTransform == null && GameControl.enemyTimer > 20)
			scoreTransform = GameObject.Find("/UI Root/UI Game(Clone)/Score").GetComponent<Transform>();

		if (shakeCamera == 1){
			shakeCamera = 0;
			transform.DOShakePosition(0.2f, 0.2f, 20, 90, false);
		}

		if (shakeCamera == 2){
			shakeCamera = 0;
			transform.DOShakePosition(0.3f, 0.3f, 20, 90, false);
		}

		if (shakeCamera == 3){
			shakeCamera = 0;
			transform.DOShakePosition(0.5f, 0.5f, 50, 90, false);
		}

		if (transform.position != new Vector3(0, 0, -10)){
			timer += Time.deltaTime;
			if (timer >= 0.3f){
				timer = 0;
				transform.position = new Vector3(0, 0, -10);
			}
		} else {
			timer = 0;
		}

		if (scoreFeedback){
			scoreFeedback = false;
			scoreTransform.DOShakeScale(0.15f, 2.0f, 5, 90);
			scoreTransform.DOScale(Vector3.one, 0.15f);
		}

		if (Time.timeScale != 1) {
			timeScaleTimer += Time.deltaTime;
			if (timeScaleTimer >= 0.3f) {
				timeScaleTimer = 0;
				Time.timeScale = 1;
			}
		} else {
			timeScaleTimer = 0;
		}



	}
}
