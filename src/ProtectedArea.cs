/*
 * Sends a player who stays inside the zone back to (0, -3, 0) and freezes them for
 * setFreezingTime. The zone then turns itself off, and the boss's ClearArea turns it back on.
 * Effect paths are fields, so each boss can set its own.
 */
using UnityEngine;

public class ProtectedArea : MonoBehaviour {

	public float setFreezingTime = 3f;
	public string expelPath = "Particle/Enemy/Boss01/Boss01Expel";
	public string freezingPath = "Particle/Enemy/Boss01/Boss01Freezing";
	
	private PlayerControl target;
	private GameObject expelParticle;
	private GameObject freezingParticle;

	// Use this for initialization
	void Start () {
		
		target = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControl>();
		expelParticle = Resources.Load<GameObject>(expelPath);
		freezingParticle = Resources.Load<GameObject>(freezingPath);
	}
	
	void OnTriggerStay2D(Collider2D obj){
	
		if(obj.gameObject.tag == "Player"){
			
			Instantiate(expelParticle, target.transform.position, Quaternion.identity);
			target.freezingTime = setFreezingTime;
			target.transform.position = new Vector3(0f, -3f, 0f);
			
			// Vector3 equality is approximate, so this passes right after the move. The freezing
			// effect then plays at the player's new position.
			if(target.transform.position == new Vector3(0f, -3f, 0f)){
				
				gameObject.SetActive(false);
				Instantiate(freezingParticle, obj.transform.position, Quaternion.identity);
			}
		}
	}
}
