/*
 * Spawns a boss projectile that pulses, waits out a wind-up and is then pushed toward the crystal.
 * It finds the crystal and the player by tag in Start, and the Shot coroutine uses the crystal's
 * position. It is removed through Dead when it touches the crystal, a shielded player or a skill.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class Boss01Attack : MonoBehaviour {

	public GameObject runReadyParticle;
	public float setMoveSpeed = 1.5f;
	public float setReadyTime = 1.5f;

	private Crystal crystal;
	private PlayerControl player;
	private Vector3 dir;
	private Vector3 move;
	private Rigidbody2D minionRigidbody2D;
	private GameObject deadParticle;

	// Use this for initialization
	void Start(){
		
		crystal = GameObject.FindGameObjectWithTag("Crystal").GetComponent<Crystal>();
		player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControl>();
		
		minionRigidbody2D = GetComponent<Rigidbody2D>();
		deadParticle = Resources.Load<GameObject>("Particle/Enemy/Boss01/Boss01AttackDead");
		
		// Scale shake on spawn; the coroutine then begins the wind-up delay.
		transform.DOShakeScale(0.3f, 1f, 10, 90);
		StartCoroutine(Shot());
	}
	
	IEnumerator Shot(){
		
		yield return new WaitForSeconds(setReadyTime);
		
		// The direction is taken once, at launch, from the crystal's position at that moment.
		dir = crystal.transform.position - transform.position;
		dir.Normalize();
		move = dir * setMoveSpeed;
		// The force is added once, as a single push, and is not reapplied in later frames.
		minionRigidbody2D.AddForce(move, ForceMode2D.Force);
		Destroy(runReadyParticle);
	}
	
	void OnTriggerEnter2D(Collider2D obj){
		
		if(obj.gameObject.tag == "Crystal"){
			
			// Hitting the crystal costs it one HP before the projectile is removed.
			GameControl.crystalHP--;
			Dead();
		}
		
		if(obj.gameObject.tag == "Player" && player.shield){
			
			// A clone of that player prefab also sets skillCollection when blocking with the
			// shield.
			if(player.name == "Player03(Clone)"){
				player.skillCollection = true;
			}
			Dead();		
		}
		
		if(obj.gameObject.tag == "SkillDestroy" || obj.gameObject.tag == "SkillDamage"){
			
			Dead();
		}
	}
	
	void Dead(){
		
		Instantiate(deadParticle, transform.position, Quaternion.identity);
		MusicControl.seCall = 3;
		Destroy(gameObject);
	}
}
