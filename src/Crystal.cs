/*
 * Plays a burst effect and a strong camera shake (3) when an enemy reaches the crystal. Minion02
 * clones are the exception.
 */
using UnityEngine;
using DG.Tweening;

public class Crystal : MonoBehaviour {

	private GameObject crystalPowerParticle;
	
	// Use this for initialization
	void Start () {

		crystalPowerParticle = Resources.Load<GameObject>("Particle/CrystalPower");
	}

	void OnTriggerEnter2D(Collider2D obj){

		// Enemy touches other than Minion02 clones get the feedback.
		if(obj.gameObject.tag == "Enemy" && obj.name != "Minion02(Clone)"){
			
			Instantiate(crystalPowerParticle, transform.position, Quaternion.identity);
			FeedbackControl.shakeCamera = 3;
		}
	}
}
