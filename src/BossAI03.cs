/*
 * Drives a second boss with the same ClearArea, Attack and Idle cycle, damage rules and death
 * payout as BossAI01. Its Attack spawns two attack prefabs, one of each, and spawns either again
 * only after it is destroyed. The attack lasts setAttackTime seconds. ClearArea also raises a
 * protective wall, and Idle lowers it, so the wall is up only during attacks. This boss does not
 * pin its own position.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class BossAI03 : MonoBehaviour {

	public GameObject protectedArea;
	public GameObject protectedWall;
	public GameObject attack01;
	public GameObject attack02;
	public ParticleSystem protectedFireParticle;
	public ParticleSystem restParticle;
	
	public float setAttackTime = 7f;
	public float setIdleTime = 7.5f;
	public float setHp = 80f;
	public float setInvincibleTime = 0.24f;
	public float setDoTweenFixTime = 0.3f;
	
	private PlayerControl player;
	private EnemyLair enemyLair;
	private GameObject attack01Temp;
	private GameObject attack02Temp;
	
	enum StateType{Idle, ClearArea, Attack}
	private StateType State;
	private float timer = 0f;
	private float invincibleTime = 0f;
	private int score = 0;
	private GameObject diamond;
	private GameObject deadParticle;
	
	// Use this for initialization
	void Start () {
		
		player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControl>();
		enemyLair = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<EnemyLair>();
		
		// The score uses full HP, before the cut that applies when CurrentPlayer is 4.
		score = (int)setHp;
		
		if(PlayerPrefs.GetInt("CurrentPlayer") == 4){
			setHp *= 0.67f;
		}
		
		deadParticle = Resources.Load<GameObject>("Particle/Enemy/Boss03/Boss03Dead");
		
		transform.DOShakeScale(0.3f, 1f, 10, 90);
		
		State = StateType.ClearArea;
	}
	
	// Update is called once per frame
	void Update () {
		
		switch(State){
		case StateType.ClearArea:
			ClearArea();
			State = StateType.Attack;
			break;
			
		case StateType.Attack:
			// After 7 s by default, the boss rests. The spawned attacks are not removed here.
			if(timer >= setAttackTime){
				timer = 0f;
				State = StateType.Idle;
			}
			else{
				Attack();
			}
			break;
			
		case StateType.Idle:
			if(timer >= setIdleTime){
				timer = 0f;
				State = StateType.ClearArea;
			}
			else{
				Idle();
			}
			break;
		}
		
		// Dead is checked every frame in any state.
		if(setHp <= 0f){
			Dead();		
		}
	}
	
	private void ClearArea(){
		
		protectedArea.SetActive(true);
		protectedWall.SetActive(true);
		protectedFireParticle.enableEmission = true;
		restParticle.enableEmission = false;
	}
	
	private void Attack(){
		
		timer += Time.deltaTime;
		// Each frame, any attack that has been destroyed is spawned again at the boss while Attack
		// lasts.
		if(attack01Temp == null){
			attack01Temp = Instantiate(attack01, transform.position, Quaternion.identity) as GameObject;
		}
		if(attack02Temp == null){
			attack02Temp = Instantiate(attack02, transform.position, Quaternion.identity) as GameObject;
		}
	}
	
	void Shake(){
		
		FeedbackControl.shakeCamera = 1;
	}
	
	private void Idle(){
		
		timer += Time.deltaTime;
		// The wall drops during rest, while the protected area stays active.
		protectedWall.SetActive(false);
		protectedFireParticle.enableEmission = false;
		restParticle.enableEmission = true;
	}
	
	IEnumerator Invincible(){
		
		// Offsets from 0 so the hit guard stays closed until the wait ends.
		invincibleTime -= 0.01f;
		yield return new WaitForSeconds(setInvincibleTime);
		invincibleTime = 0f;
	}
	
	IEnumerator FixedDoTween(){
		
		yield return new WaitForSeconds(setDoTweenFixTime);
		transform.localScale = Vector3.one;
	}
	
	void OnTriggerStay2D(Collider2D obj){
		
		// Hits land only while invincibleTime is exactly 0, which Injured and Invincible control.
		if(invincibleTime == 0f){
			
			if(obj.gameObject.tag == "Player" && player.shield){
				
				Injured();
				
				if(player.name == "Player03(Clone)"){
					player.skillCollection = true;
				}
			}
			
			if(obj.gameObject.tag == "SkillDamage"){
				
				Injured();
			}
			
			else if(obj.gameObject.tag == "SkillDestroy"){
				
				Injured();
				// A SkillDestroy hit costs 11 HP in total.
				setHp -= 10f;
			}
		}
	}
	
	void Injured(){
		
		setHp--;
		transform.DOShakeScale(0.3f, 1f, 10, 90);
		invincibleTime = setInvincibleTime;
		FeedbackControl.shakeCamera = 1;
		MusicControl.seCall = 2;
		StartCoroutine(Invincible());
		StartCoroutine(FixedDoTween());
	}
	
	void Dead(){
		
		GameControl.score += score;
		
		FeedbackControl.scoreFeedback = true;
		
		// The upper bound is exclusive: 40 to 49 diamonds.
		int ran = Random.Range(40, 50);
		diamond = Resources.Load<GameObject>("Item/Diamond");
		
		while(ran > 0){
			
			Instantiate(diamond, transform.position, Quaternion.identity);
			
			ran--;
		}
		
		Instantiate(deadParticle, transform.position, Quaternion.identity);
		MusicControl.seCall = 3;
		enemyLair.bossDead = true;
		// Quarter-speed time after the boss dies.
		Time.timeScale = 0.25f;
		Destroy(gameObject);
	}
}
