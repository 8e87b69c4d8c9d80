using UnityEngine;
using System.Collections;
using DG.Tweening;

/// <summary>
/// Small piece spawned by the split; it ignores the player's shield briefly after spawning.
/// </summary>
public class MinionAI04Small:MonoBehaviour{
	private Crystal crystal;
	private PlayerControl player;
    
	private Vector3 dir;
	private Vector3 move;

	private Rigidbody2D minionRigidbody2D;
    private BoxCollider2D boxCollider2D;

    public float setMoveSpeed = 50f;//move speed
    public float setAwakeInvincibleTime = .5f;//Keep the time awake

    private GameObject diamond;
    private GameObject deadParticle;

    /// <summary>
    /// Starts true so a piece spawned right on the shielded player is not killed instantly.
    /// </summary>
    private bool awakeInvincible = true;

    void Start ()
	{
		//assigned value
		crystal = GameObject.FindGameObjectWithTag ("Crystal").GetComponent<Crystal> ();
		player = GameObject.FindGameObjectWithTag ("Player").GetComponent<PlayerControl> ();

        //get
        minionRigidbody2D = GetComponent<Rigidbody2D> ();

        //awake invincible
        StartCoroutine(AwakeInvincible());

        //add Force
        dir = crystal.transform.position - transform.position;
		dir.Normalize ();
		move = dir * setMoveSpeed;
		minionRigidbody2D.AddForce (move);

		//load
		deadParticle = Resources.Load<GameObject> ("Particle/Enemy/Minion04SmallDead");

		//DOTween
		transform.DOShakeScale (0.3f, 1, 10, 90);
	}

    IEnumerator AwakeInvincible()
    {
        yield return new WaitForSeconds(setAwakeInvincibleTime);

        awakeInvincible = false;
    }

    void Update()
    {
        if (GameControl.allMinionIsDead)
        {
            Dead();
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
		if (obj.gameObject.tag == "Player" && !awakeInvincible && player.shield) {
            if (player.name == "Player03(Clone)")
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

        //rate 50% diamond
        if (Random.Range(0, 2) == 0)
        {
            diamond = Resources.Load<GameObject>("Item/Diamond");
            Instantiate(diamond, transform.position, Quaternion.identity);
        }

        Instantiate(deadParticle, transform.position, Quaternion.identity);
        MusicControl.seCall = 3;
        Destroy(gameObject);
    }
}
