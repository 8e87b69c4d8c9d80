/*
 * Drops a diamond that scatters, then homes in on the player and pays out on contact. Start runs
 * the timeline: it picks a scatter point, waits setStartAttractTime, enables the collider and
 * allows attraction, then destroys the diamond after setDestroyTime more.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class Diamond : MonoBehaviour {

	public float setStartAttractTime = 1f;
	public float setDistance = 0.75f;
	public float setIncrementRateOneSecTime = 1f;
	public float setDestroyTime = 4f;

	private bool startAttract = false;
	private bool attracting = false;
	private float attractTime = 0f;
	private Transform player;
	private float dis = 0f;
	private Vector2 scatterTarget;
	private float motionTime = 0f;
	private BoxCollider2D boxCollider2D;
	private GameObject getDiamond;

	// Use this for initialization
	IEnumerator Start () {

		player = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
		boxCollider2D = GetComponent<BoxCollider2D>();
		getDiamond = Resources.Load<GameObject>("Item/Get Diamond");
		
		transform.rotation = Quaternion.Euler(0, 0, 45);

		// The magnet skill level widens the pickup radius from 0.75 to 1.25 or 2.
		if(PlayerPrefs.GetInt("SkillMagnet") == 1){
			setDistance = 1.25f;
		}
		else if(PlayerPrefs.GetInt("SkillMagnet") == 2){
			setDistance = 2f;
		}

		// The scatter point lies within ±1 on each axis of where the diamond spawned.
		scatterTarget = new Vector2(Random.Range(transform.position.x - 1f, transform.position.x + 1f), Random.Range(transform.position.y - 1f, transform.position.y + 1f));

		yield return new WaitForSeconds(setStartAttractTime);

		boxCollider2D.enabled = true;
		startAttract = true;

		yield return new WaitForSeconds(setDestroyTime);

		Destroy(gameObject);
	}
	
	void FixedUpdate () {

		if(startAttract){
			
			// The diamond starts homing once it is within range. attracting then stays true, so it
			// keeps homing even if the player moves away.
			if((player.transform.position - transform.position).sqrMagnitude <= setDistance * setDistance || attracting){
				
				attracting = true;
				// In FixedUpdate deltaTime is the fixed step, 0.02 s by default. At rate 1, t reaches 1
				// after 50 steps (about 1 s) and the diamond sits on the player.
				attractTime += setIncrementRateOneSecTime * Time.deltaTime;
				transform.position = new Vector2(Mathf.Lerp(transform.position.x, player.transform.position.x, attractTime), 
												 Mathf.Lerp(transform.position.y, player.transform.position.y, attractTime));
			}
		}
		else{
			// Eases toward the scatter point. At half speed, motionTime would need 2 s to reach 1,
			// but homing takes over after setStartAttractTime.
			if(motionTime <= 1f){
				motionTime += Time.deltaTime * 0.5f;
				transform.position = new Vector2(Mathf.Lerp(transform.position.x, scatterTarget.x, motionTime), Mathf.Lerp(transform.position.y, scatterTarget.y, motionTime));
			}
		}
	}

	void OnTriggerEnter2D(Collider2D obj){

		if(obj.gameObject.tag == "Player"){
			// The DoubleDiamond setting doubles each pickup.
			if(PlayerPrefs.GetInt("DoubleDiamond") == 1){
				GameControl.getDiamond += 2;	
			}
			else{
				GameControl.getDiamond++;
			}
			Instantiate(getDiamond, transform.position, Quaternion.identity);
			MusicControl.seCall = 5;
			Destroy(gameObject);
		}
	}
}
