/*
 * Runs a boss that cycles ClearArea, Attack and Idle from Update, with timer shared by Attack and
 * Idle. ClearArea lasts one frame: it turns on the protected area and the fire effect. Attack
 * spawns five projectiles, one every 0.25 s, and scatters them. Idle shows the rest effect until
 * setIdleTime passes. Contact with a shielded player or a skill lowers setHp through Injured,
 * which opens a short invincibility window. At zero HP, Dead pays out score and diamonds, tells
 * the lair and slows time.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class BossAI01 : MonoBehaviour {

	public GameObject protectedArea;
	public GameObject attack;
	public ParticleSystem protectedFireParticle;
	public ParticleSystem restParticle;

	public float setAttackTime = 3f;
	public float setIdleTime = 7.5f;
	public float setHp = 50f;
	public float setInvincibleTime = 0.24f;
	public float setDoTweenFixTime = 0.3f;
	
	private PlayerControl player;
	private EnemyLair enemyLair;
	/// <summary>
	/// One reference for each of the five projectiles. A slot is filled again only when its
	/// projectile has been destroyed.
	/// </summary>
	private GameObject attackTemp01;
	private GameObject attackTemp02;
	private GameObject attackTemp03;
	private GameObject attackTemp04;
	private GameObject attackTemp05;

	enum StateType{Idle, ClearArea, Attack}
	private StateType State;
	/// <summary>
	/// Counts seconds in Attack or Idle and is reset on each change of state.
	/// </summary>
	private float timer = 0f;
	private float invincibleTime = 0f;
	private int score = 0;
	private GameObject diamond;
	private GameObject deadParticle;

	// Use this for initialization
	void Start () {

		player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControl>();
		enemyLair = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<EnemyLair>();

		// The score is taken before any HP cut. With setHp 50 for player 4, the score stays 50
		// while HP becomes 33.5.
		score = (int)setHp;

		if(PlayerPrefs.GetInt("CurrentPlayer") == 4){
			setHp *= 0.67f;
		}

		deadParticle = Resources.Load<GameObject>("Particle/Enemy/Boss01/Boss01Dead");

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
				// Leaving Attack also stops the repeating camera shake begun in Attack.
				if(timer >= setAttackTime){
					timer = 0f;
					CancelInvoke("Shake");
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

		// This is checked every frame whatever the state, so death can happen mid-attack.
		if(setHp <= 0f){
			Dead();		
		}

		// Pins the boss in place each frame.
		transform.position = new Vector2(0f, 4f);
	}

	private void ClearArea(){
	
		// ProtectedArea turns itself off when it expels the player, so it is switched back on here
		// on each cycle.
		protectedArea.SetActive(true);
		protectedFireParticle.enableEmission = true;
		restParticle.enableEmission = false;
	}

	private void Attack(){
	
		timer += Time.deltaTime;

		// Each slot starts at its own time: 1, 1.25, 1.5, 1.75 and 2 s. It spawns at the boss, and
		// a destroyed instance compares equal to null, so it is spawned again.
		if(timer >= 1f){

			if(attackTemp01 == null){
				attackTemp01 = Instantiate(attack, transform.position, Quaternion.identity) as GameObject;
			}
			// Mathf.Lerp clamps t, and t reaches 1 a quarter second after the slot opens. At timer
			// 1.1, t is 0.4. After that the projectile is set to a new random point each frame,
			// within x -2.4..2.4 and y 0.5..3.
			attackTemp01.transform.position = new Vector2(Mathf.Lerp(transform.position.x, Random.Range(-2.4f, 2.4f), (timer - 1f) * 4f), 
													 Mathf.Lerp(transform.position.y, Random.Range(0.5f, 3f), (timer - 1f) * 4f));
			if(!IsInvoking("Shake")){
				
				// Camera shake every 0.25 s while attacking, started only once.
				InvokeRepeating("Shake", 0f, 0.25f);
			}
		}

		if(timer >= 1.25f){

			if(attackTemp02 == null){
				attackTemp02 = Instantiate(attack, transform.position, Quaternion.identity) as GameObject;
			}
			attackTemp02.transform.position = new Vector2(Mathf.Lerp(transform.position.x, Random.Range(-2.4f, 2.4f), (timer - 1.25f) * 4f), 
													 Mathf.Lerp(transform.position.y, Random.Range(0.5f, 3f), (timer - 1.25f) * 4f));
		}

		if(timer >= 1.5f){

			if(attackTemp03 == null){
				attackTemp03 = Instantiate(attack, transform.position, Quaternion.identity) as GameObject;
			}
			attackTemp03.transform.position = new Vector2(Mathf.Lerp(transform.position.x, Random.Range(-2.4f, 2.4f), (timer - 1.5f) * 4f), 
													 Mathf.Lerp(transform.position.y, Random.Range(0.5f, 3f), (timer - 1.5f) * 4f));
		}

		if(timer >= 1.75f){

			if(attackTemp04 == null){
				attackTemp04 = Instantiate(attack, transform.position, Quaternion.identity) as GameObject;
			}
			attackTemp04.transform.position = new Vector2(Mathf.Lerp(transform.position.x, Random.Range(-2.4f, 2.4f), (timer - 1.75f) * 4f), 
													Mathf.Lerp(transform.position.y, Random.Range(0.5f, 3f), (timer - 1.75f) * 4f));
		}

		if(timer >= 2f){

			if(attackTemp05 == null){
				attackTemp05 = Instantiate(attack, transform.position, Quaternion.identity) as GameObject;
			}
			attackTemp05.transform.position = new Vector2(Mathf.Lerp(transform.position.x, Random.Range(-2.4f, 2.4f), (timer - 2f) * 4f), 
													 Mathf.Lerp(transform.position.y, Random.Range(0.5f, 3f), (timer - 2f) * 4f));
		}
	}
	
	void Shake(){

		FeedbackControl.shakeCamera = 1;
	}

	private void Idle(){
	
		timer += Time.deltaTime;
		protectedFireParticle.enableEmission = false;
		restParticle.enableEmission = true;
	}

	IEnumerator Invincible(){
		
		// Nudges the value off zero. The wait then holds invincibility, and resetting to exactly 0
		// makes the boss hittable again.
		invincibleTime -= 0.01f;
		yield return new WaitForSeconds(setInvincibleTime);
		invincibleTime = 0f;
	}
	
	IEnumerator FixedDoTween(){
		
		yield return new WaitForSeconds(setDoTweenFixTime);
		// Puts the scale back after the shake tween may have left it altered.
		transform.localScale = Vector3.one;
	}

	void OnTriggerStay2D(Collider2D obj){
		
		// Damage is taken only while invincibleTime is exactly 0.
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
				// A SkillDestroy hit costs 11 HP in total: 1 from Injured and 10 here.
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
		
		// The upper bound is exclusive, so 20 to 30 diamonds drop.
		int ran = Random.Range(20, 31);
		diamond = Resources.Load<GameObject>("Item/Diamond");
		
		while(ran > 0){
			
			Instantiate(diamond, transform.position, Quaternion.identity);
			
			ran--;
		}
		
		Instantiate(deadParticle, transform.position, Quaternion.identity);
		MusicControl.seCall = 3;
		enemyLair.bossDead = true;
		// Slow motion after death, at quarter speed.
		Time.timeScale = 0.25f;
		Destroy(gameObject);
	}
}
