using UnityEngine;
using DG.Tweening;

/// <summary>
/// Flies straight at the crystal with one impulse at spawn; the force is applied once, so no later
/// steering happens.
/// </summary>
public class MinionAI01:MonoBehaviour{
	private Crystal crystal;
	private PlayerControl player;

	private Vector3 dir;
	private Vector3 move;

	private Rigidbody2D minionRigidbody2D;

	public float setMoveSpeed = 75f;//move speed

    private GameObject diamond;
    private GameObject deadParticle;

    void Start (){
		//assigned value
		crystal = GameObject.FindGameObjectWithTag ("Crystal").GetComponent<Crystal> ();
		player = GameObject.FindGameObjectWithTag ("Player").GetComponent<PlayerControl> ();

		//add Force
		minionRigidbody2D = GetComponent<Rigidbody2D> ();
		// Direction is fixed from the spawn position, so a crystal that moves later is not
		// tracked.
		dir = crystal.transform.position - transform.position;
		dir.Normalize ();
		move = dir * setMoveSpeed;
		minionRigidbody2D.AddForce (move);

		//load
		deadParticle = Resources.Load<GameObject> ("Particle/Enemy/Minion01Dead");

		//DOTween
		transform.DOShakeScale (0.3f, 1, 10, 90);
	}

	void Update ()
	{
		// A global kill flag makes every live minion run Dead on its next frame, so each one still
		// adds score and may drop a diamond.
		if (GameControl.allMinionIsDead) {
			Dead ();
		}
	}

	void OnTriggerEnter2D (Collider2D obj)
	{
		//bump crystal
		if (obj.gameObject.tag == "Crystal") {
			GameControl.crystalHP--;
			Dead ();
		}

		//bump player
		if (obj.gameObject.tag == "Player" && player.shield) {
            // Only this clone name grants skill collection, so renaming the prefab would silently
            // stop it.
            if(player.name == "Player03(Clone)")
            {
                player.skillCollection = true;
            }
			Dead ();
		}

        //bump skill
        if (obj.gameObject.tag == "SkillDestroy" || obj.gameObject.tag == "SkillDamage")
        {
            Dead();
        }
    }

    void Dead()
    {
        GameControl.score++;
        FeedbackControl.scoreFeedback = true;

        //rate 50% absorb diamond
        if (Random.Range(0, 2) == 0)
        {
            diamond = Resources.Load<GameObject>("Item/Diamond");
            Instantiate(diamond, transform.position, Quaternion.identity);
        }

        //destroy
        Instantiate(deadParticle, transform.position, Quaternion.identity);
        MusicControl.seCall = 3;
        Destroy(gameObject);
    }
}
