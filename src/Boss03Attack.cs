/*
 * Plays a five-step boss attack. Each object is switched on in turn and the camera shakes each
 * time. The holder then lingers and is destroyed. Update keeps the holder fixed in place the whole
 * time.
 */
using UnityEngine;
using System.Collections;

public class Boss03Attack : MonoBehaviour {

	public GameObject obj01;
	public GameObject obj02;
	public GameObject obj03;
	public GameObject obj04;
	public GameObject obj05;
	public float setStandby;
	public float setInterval;
	public float setEndTime;

	// Use this for initialization
	IEnumerator Start () {
	
		// Example: standby 1, interval 0.5. Objects appear at 1, 1.5, 2, 2.5 and 3 s. The final
		// wait of 1 + 2.5 + setEndTime begins at 3 s.
		yield return new WaitForSeconds(setStandby);
		
		obj01.SetActive(true);
		FeedbackControl.shakeCamera = 1;
		
		yield return new WaitForSeconds(setInterval);
		
		obj02.SetActive(true);
		FeedbackControl.shakeCamera = 1;
		
		yield return new WaitForSeconds(setInterval);
		
		obj03.SetActive(true);
		FeedbackControl.shakeCamera = 1;
		
		yield return new WaitForSeconds(setInterval);
		
		obj04.SetActive(true);
		FeedbackControl.shakeCamera = 1;
		
		yield return new WaitForSeconds(setInterval);
		
		obj05.SetActive(true);
		FeedbackControl.shakeCamera = 1;
		
		yield return new WaitForSeconds(setStandby + setInterval * 5f + setEndTime);
		
		Destroy(gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	
		// The position is reset every frame, so the holder never moves from this spot.
		transform.position = new Vector2(0f, 2.75f);
	}
}
