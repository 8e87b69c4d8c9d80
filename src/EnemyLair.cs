/*
 * Runs the enemy spawn schedule from one shared counter, GameControl.enemyTimer, which
 * SomethingBorn advances every 0.1 s through InvokeRepeating. The counter's value alone decides
 * which minion prefabs spawn on a tick and when each boss appears. Update starts the schedule when
 * the counter is set to 0 and halts it while the counter is negative. Each boss tick cancels
 * SomethingBorn, so the counter freezes during the fight until bossDead resumes it. Every
 * EnemyProduce method picks a screen edge at random and instantiates a prefab, loaded in Start, at
 * a random point along it.
 */
using UnityEngine;

public class EnemyLair : MonoBehaviour {

	GameObject minion01;
	GameObject minion02;
	GameObject minion03;
	GameObject minion03Lv2;
	GameObject minion04;
	GameObject minion05;
	GameObject minion06;
	GameObject minion07;
	GameObject boss01;
	GameObject boss02;
	GameObject boss03;

	/// <summary>
	/// Update consumes this flag: it clears it and restarts SomethingBorn, which continues from the
	/// counter value frozen at the boss tick.
	/// </summary>
	public bool bossDead = false;
	/// <summary>
	/// Tick count for Boss02Stage, kept apart from enemyTimer so the second-boss spawns run on
	/// their own cycle; reset by ClearData and at ticks 3031 and 5131.
	/// </summary>
	int stageTimer;

	// Use this for initialization
	void Start () {
		// Resources.Load returns null for a missing path, and instantiating that prefab then
		// throws when its spawn tick comes.
		minion01 = (GameObject)Resources.Load("Enemy/Minion01");
		minion02 = (GameObject)Resources.Load("Enemy/Minion02");
		minion03 = (GameObject)Resources.Load("Enemy/Minion03");
		minion03Lv2 = (GameObject)Resources.Load("Enemy/Minion03Lv2");
		minion04 = (GameObject)Resources.Load("Enemy/Minion04");
		minion05 = (GameObject)Resources.Load("Enemy/Minion05");
		minion06 = (GameObject)Resources.Load("Enemy/Minion06");
		minion07 = (GameObject)Resources.Load("Enemy/Minion07");
		boss01 = (GameObject)Resources.Load("Enemy/boss01");
		boss02 = (GameObject)Resources.Load("Enemy/boss02");
		boss03 = (GameObject)Resources.Load("Enemy/boss03");
	}

	/// <summary>
	/// Cancelling both repeats before any restart keeps a single SomethingBorn schedule running; a
	/// second InvokeRepeating on top of a live one would double the tick rate.
	/// </summary>
	void ClearData () {
		CancelInvoke("SomethingBorn");
		CancelInvoke("Boss02Stage");
		stageTimer = 0;
	}
	
	// Update is called once per frame
	void Update () {

		// A negative counter halts spawning, and ClearData runs again on every frame while it
		// stays negative.
		if (GameControl.enemyTimer < 0) {
			ClearData ();
		} 
		// Zero is the start signal: moving the counter to 1 stops this branch from firing again
		// next frame, and the first tick then makes it 2.
		if (GameControl.enemyTimer == 0) {
			GameControl.enemyTimer = 1;
			ClearData ();
			InvokeRepeating("SomethingBorn", 0.1f, 0.1f);
		} 
		
		if (bossDead) {
			bossDead = false;
			InvokeRepeating("SomethingBorn", 0.1f, 0.1f);
		} 
	}

	/// <summary>
	/// Increments the shared counter, then falls through the else-if chain to the one band that
	/// contains it. Within a band each modulo check is independent, so several kinds can spawn on
	/// one tick. Example: tick 300 is in the 151-300 band, and 300%15 and 300%50 are both 0, so one
	/// Minion01 and one Minion02 spawn.
	/// </summary>
	void SomethingBorn(){
		GameControl.enemyTimer++;
		// Ticks 2 to 20 match no band, so nothing spawns for about two seconds; within this band
		// the first Minion01 comes at tick 40.
		if (GameControl.enemyTimer > 20 && GameControl.enemyTimer <= 150) {
			if (GameControl.enemyTimer % 20 == 0) {
				EnemyProduce01 ();
			}
		} else if (GameControl.enemyTimer > 150 && GameControl.enemyTimer <= 300) {
			if (GameControl.enemyTimer % 15 == 0) {
				EnemyProduce01();
			}
			if (GameControl.enemyTimer % 50 == 0) {
				EnemyProduce02 ();
			}
		} else if (GameControl.enemyTimer > 300 && GameControl.enemyTimer <= 500) {
			if (GameControl.enemyTimer % 15 == 0) {
				EnemyProduce01();
			}
			if (GameControl.enemyTimer % 40 == 0) {
				EnemyProduce02 ();
			}
			if (GameControl.enemyTimer % 50 == 0) {
				EnemyProduce03 ();
			}
		} else if (GameControl.enemyTimer > 500 && GameControl.enemyTimer <= 800) {
			if (GameControl.enemyTimer % 15 == 0) {
				EnemyProduce01();
			}
			if (GameControl.enemyTimer % 35 == 0) {
				EnemyProduce02 ();
			}
			if (GameControl.enemyTimer % 45 == 0) {
				EnemyProduce03 ();
			}
		} else if (GameControl.enemyTimer > 800 && GameControl.enemyTimer <= 1200) {
			if (GameControl.enemyTimer % 10 == 0) {
				EnemyProduce01();
			}
			if (GameControl.enemyTimer % 30 == 0) {
				EnemyProduce02 ();
			}
			if (GameControl.enemyTimer % 40 == 0) {
				EnemyProduce03 ();
			}
		} else if (GameControl.enemyTimer == 1229) {
			GameControl.allMinionIsDead = true;
		} else if (GameControl.enemyTimer == 1230) {
			GameControl.allMinionIsDead = false;
			// The boss spawns and SomethingBorn stops with the counter at 1230; nothing advances
			// it until bossDead restarts the schedule.
			Instantiate(boss01, new Vector2(0f, 4f), Quaternion.identity);
			CancelInvoke("SomethingBorn");
		} else if (GameControl.enemyTimer > 1230 && GameControl.enemyTimer <= 1600) {
			if (GameControl.enemyTimer % 15 == 0) {
				EnemyProduce01();
			}
			if (GameControl.enemyTimer % 35 == 0) {
				EnemyProduce02 ();
			}
			if (GameControl.enemyTimer % 45 == 0) {
				EnemyProduce03 ();
			}
			if (GameControl.enemyTimer % 50 == 0) {
				EnemyProduce04 ();
			}
		} else if (GameControl.enemyTimer > 1600 && GameControl.enemyTimer <= 2200) {
			if (GameControl.enemyTimer % 15 == 0) {
				EnemyProduce01();
			}
			if (GameControl.enemyTimer % 35 == 0) {
				EnemyProduce02 ();
			}
			if (GameControl.enemyTimer % 40 == 0) {
				EnemyProduce03 ();
			}
			if (GameControl.enemyTimer % 45 == 0) {
				EnemyProduce04 ();
			}
		} else if (GameControl.enemyTimer > 2200 && GameControl.enemyTimer <= 3000) {
			if (GameControl.enemyTimer % 10 == 0) {
				EnemyProduce01();
			}
			if (GameControl.enemyTimer % 30 == 0) {
				EnemyProduce02 ();
			}
			if (GameControl.enemyTimer % 40 == 0) {
				EnemyProduce03 ();
			}
			// This check and the one above both use 40, so every 40th tick in this band spawns a
			// Minion03 and a Minion04 together.
			if (GameControl.enemyTimer % 40 == 0) {
				EnemyProduce04 ();
			}
		} else if (GameControl.enemyTimer == 3029) {
			GameControl.allMinionIsDead = true;
		} else if (GameControl.enemyTimer == 3030) {
			GameControl.allMinionIsDead = false;
			// Boss02Stage starts alongside the second boss and keeps running after SomethingBorn
			// stops, so minions keep coming during that fight.
			InvokeRepeating("Boss02Stage", 0.1f, 0.1f);
			Instantiate(boss02, new Vector2(0f, 3.5f), Quaternion.identity);
			CancelInvoke("SomethingBorn");
		} else if (GameControl.enemyTimer == 3031) {
			// This is the first tick after the schedule resumes; it ends the second-boss spawns
			// and resets their counter.
			CancelInvoke("Boss02Stage");
			stageTimer = 0;
		} else if (GameControl.enemyTimer > 3031 && GameControl.enemyTimer <= 3500) {
			// print writes this stage label to the console on every tick of the band, as do the
			// later labelled bands.
			print ("2-1");
			if (GameControl.enemyTimer % 70 == 0) {
				EnemyProduce03 ();
			}
			if (GameControl.enemyTimer % 75 == 0) {
				EnemyProduce04 ();
			}
			if (GameControl.enemyTimer % 90 == 0) {
				EnemyProduce06 ();
			}
			if (GameControl.enemyTimer % 110 == 0) {
				EnemyProduce03Lv2 ();
			}
		} else if (GameControl.enemyTimer > 3500 && GameControl.enemyTimer <= 4200) {
			print ("2-2");
			if (GameControl.enemyTimer % 55 == 0) {
				EnemyProduce02 ();
			}
			if (GameControl.enemyTimer % 65 == 0) {
				EnemyProduce03 ();
			}
			if (GameControl.enemyTimer % 70 == 0) {
				EnemyProduce04 ();
			}
			if (GameControl.enemyTimer % 85 == 0) {
				EnemyProduce06 ();
			}
			if (GameControl.enemyTimer % 100 == 0) {
				EnemyProduce03Lv2 ();
			}
		} else if (GameControl.enemyTimer > 4200 && GameControl.enemyTimer <= 5100) {
			print ("2-3");
			if (GameControl.enemyTimer % 15 == 0) {
				EnemyProduce01 ();
			}
			if (GameControl.enemyTimer % 50 == 0) {
				EnemyProduce02 ();
			}
			if (GameControl.enemyTimer % 60 == 0) {
				EnemyProduce03 ();
			}
			if (GameControl.enemyTimer % 70 == 0) {
				EnemyProduce04 ();
			}
			if (GameControl.enemyTimer % 80 == 0) {
				EnemyProduce06 ();
			}
			if (GameControl.enemyTimer % 90 == 0) {
				EnemyProduce03Lv2 ();
			}
		} else if (GameControl.enemyTimer == 5129) {
			GameControl.allMinionIsDead = true;
		} else if (GameControl.enemyTimer == 5130) {
			GameControl.allMinionIsDead = false;
			// The third boss spawns at this object's own position rather than at fixed
			// coordinates.
			Instantiate(boss03, transform.position, Quaternion.identity);
			CancelInvoke("SomethingBorn");
		} else if (GameControl.enemyTimer == 5131) {
			// No Boss02Stage runs after the third boss, so only stageTimer is reset here.
			stageTimer = 0;
		} else if (GameControl.enemyTimer > 5131 && GameControl.enemyTimer <= 5700) {
			print ("3-1");
			if (GameControl.enemyTimer % 65 == 0) {
				EnemyProduce04 ();
			}
			if (GameControl.enemyTimer % 70 == 0) {
				EnemyProduce06 ();
			}
			if (GameControl.enemyTimer % 85 == 0) {
				EnemyProduce03Lv2 ();
			}
			if (GameControl.enemyTimer % 100 == 0) {
				EnemyProduce07 ();
			}
		} else if (GameControl.enemyTimer > 5700 && GameControl.enemyTimer <= 6500) {
			print ("3-2");
			if (GameControl.enemyTimer % 60 == 0) {
				EnemyProduce03 ();
			}
			if (GameControl.enemyTimer % 70 == 0) {
				EnemyProduce04 ();
			}
			if (GameControl.enemyTimer % 80 == 0) {
				EnemyProduce06 ();
			}
			if (GameControl.enemyTimer % 90 == 0) {
				EnemyProduce03Lv2 ();
			}
			if (GameControl.enemyTimer % 80 == 0) {
				EnemyProduce07 ();
			}
		} else if (GameControl.enemyTimer > 6500 && GameControl.enemyTimer <= 999999) {
			print ("3-3");
			if (GameControl.enemyTimer % 15 == 0) {
				EnemyProduce01 ();
			}
			if (GameControl.enemyTimer % 50 == 0) {
				EnemyProduce02 ();
			}
			if (GameControl.enemyTimer % 60 == 0) {
				EnemyProduce03 ();
			}
			if (GameControl.enemyTimer % 65 == 0) {
				EnemyProduce04 ();
			}
			if (GameControl.enemyTimer % 70 == 0) {
				EnemyProduce06 ();
			}
			if (GameControl.enemyTimer % 80 == 0) {
				EnemyProduce03Lv2 ();
			}
			if (GameControl.enemyTimer % 80 == 0) {
				EnemyProduce07 ();
			}
		} else if (GameControl.enemyTimer > 999999) {
			Debug.Log ("Test Mode");
		}
	}

	/// <summary>
	/// At 0.1 s per tick, Minion03Lv2 spawns every 3 s and Minion05 every 4 s; at stageTimer 120
	/// both spawn on the same tick.
	/// </summary>
	void Boss02Stage(){
		stageTimer++;
		if (stageTimer % 30 == 0){
			EnemyProduce03Lv2();
		}
		if (stageTimer % 40 == 0){
			EnemyProduce05();
		}
	}

	/// <summary>
	/// Random.Range with int bounds excludes the maximum, so a is 0, 1 or 2. That picks the top
	/// edge at y 4.6 with a random x in ±2.4, the left edge at x -2.4, or the right edge at x 2.4.
	/// The side edges take a random y from 1 to 4.6.
	/// </summary>
	void EnemyProduce01(){
		int a = Random.Range (0, 3);
		if (a == 0){
			Instantiate(minion01, new Vector2(Random.Range(-2.4f, 2.4f), 4.6f), Quaternion.identity);
		} else if (a == 1){
			Instantiate(minion01, new Vector2(-2.4f, Random.Range(1.0f, 4.6f)), Quaternion.identity);
		} else if (a == 2){
			Instantiate(minion01, new Vector2(2.4f, Random.Range(1.0f, 4.6f)), Quaternion.identity);
		} 
	}

	/// <summary>
	/// Same three-edge pattern on a narrower box: x within ±1.8, the top edge at y 4, and the sides
	/// spanning y 0 to 4.
	/// </summary>
	void EnemyProduce02(){
		int a = Random.Range (0, 3);
		if (a == 0){
			Instantiate(minion02, new Vector2(Random.Range(-1.8f, 1.8f), 4f), Quaternion.identity);
		} else if (a == 1){
			Instantiate(minion02, new Vector2(-1.8f, Random.Range(0f, 4f)), Quaternion.identity);
		} else if (a == 2){
			Instantiate(minion02, new Vector2(1.8f, Random.Range(0f, 4f)), Quaternion.identity);
		} 
	}

	/// <summary>
	/// Like EnemyProduce01, except that side spawns start higher, at y 2; EnemyProduce04 and
	/// EnemyProduce07 use these same coordinates.
	/// </summary>
	void EnemyProduce03(){
		int a = Random.Range (0, 3);
		if (a == 0){
			Instantiate(minion03, new Vector2(Random.Range(-2.4f, 2.4f), 4.6f), Quaternion.identity);
		} else if (a == 1){
			Instantiate(minion03, new Vector2(-2.4f, Random.Range(2.0f, 4.6f)), Quaternion.identity);
		} else if (a == 2){
			Instantiate(minion03, new Vector2(2.4f, Random.Range(2.0f, 4.6f)), Quaternion.identity);
		} 
	}

	void EnemyProduce04(){
		int a = Random.Range (0, 3);
		if (a == 0){
			Instantiate(minion04, new Vector2(Random.Range(-2.4f, 2.4f), 4.6f), Quaternion.identity);
		} else if (a == 1){
			Instantiate(minion04, new Vector2(-2.4f, Random.Range(2.0f, 4.6f)), Quaternion.identity);
		} else if (a == 2){
			Instantiate(minion04, new Vector2(2.4f, Random.Range(2.0f, 4.6f)), Quaternion.identity);
		} 
	}

	/// <summary>
	/// Uses the same spawn box as EnemyProduce02.
	/// </summary>
	void EnemyProduce06(){
		int a = Random.Range (0, 3);
		if (a == 0){
			Instantiate(minion06, new Vector2(Random.Range(-1.8f, 1.8f), 4f), Quaternion.identity);
		} else if (a == 1){
			Instantiate(minion06, new Vector2(-1.8f, Random.Range(0f, 4f)), Quaternion.identity);
		} else if (a == 2){
			Instantiate(minion06, new Vector2(1.8f, Random.Range(0f, 4f)), Quaternion.identity);
		} 
	}

	/// <summary>
	/// Range(0, 2) yields only 0 or 1, so this spawns on the left or right edge at x ±2.25, with y
	/// from 2 to 3.
	/// </summary>
	void EnemyProduce03Lv2(){
		int a = Random.Range (0, 2);
		if (a == 0){
			Instantiate(minion03Lv2, new Vector2(-2.25f, Random.Range(2f, 3f)), Quaternion.identity);
		} else if (a == 1){
			Instantiate(minion03Lv2, new Vector2(2.25f, Random.Range(2f, 3f)), Quaternion.identity);
		} 
	}

	void EnemyProduce05(){
		// Picks the left or right side, with y from 3 to 4.
		int a = Random.Range (0, 2);
		if (a == 0){
			Instantiate(minion05, new Vector2(Random.Range(-1.5f, -2f), Random.Range(3f, 4f)), Quaternion.identity);
		} else if (a == 1){
			Instantiate(minion05, new Vector2(Random.Range(1.5f, 2f), Random.Range(3f, 4f)), Quaternion.identity);
		} 
	}

	void EnemyProduce07(){
		int a = Random.Range (0, 3);
		if (a == 0){
			Instantiate(minion07, new Vector2(Random.Range(-2.4f, 2.4f), 4.6f), Quaternion.identity);
		} else if (a == 1){
			Instantiate(minion07, new Vector2(-2.4f, Random.Range(2.0f, 4.6f)), Quaternion.identity);
		} else if (a == 2){
			Instantiate(minion07, new Vector2(2.4f, Random.Range(2.0f, 4.6f)), Quaternion.identity);
		} 
	}
}
