using UnityEngine;
using System.Collections;
using DG.Tweening;

/// <summary>
/// Waits setReadyTime while shaking in place, then charges at the player's position at that moment.
/// </summary>
public class MinionAI02:MonoBehaviour{
	private PlayerControl player;

	private Vector3 dir;
	private Vector3 move;

    /// <summary>
    /// In this mode a kill gives no score but still plays the feedback.
    /// </summary>
    public bool isBoss03 = false;//Boss03偽装モード

	private Rigidbody2D minionRigidbody2D;
	private bool shotMode = false;

	public float setMoveSpeed = 350f;//move speed
    public float setReadyTime = 1f;//Time to start ready
    public float setFreezingTime = 1.5f;//freezing time

    private GameObject diamond;
    private GameObject freezingParticle, deadParticle;

    public string freezingPath = "Particle/Enemy/Minion02Freezing";
    public string deadPath = "Particle/Enemy/Minion02Dead";
    public GameObject runReadyParticle;

    void Start (){
		//assigned value
		player = GameObject.FindGameObjectWithTag ("Player").GetComponent<PlayerControl> ();

        // Character 3 takes 70% of the freeze, e.g. 1.5 becomes 1.05 seconds.
        if(PlayerPrefs.GetInt("CurrentPlayer") == 3)
        {
            setFreezingTime = setFreezingTime * 0.7f;
        }

        //get
        minionRigidbody2D = GetComponent<Rigidbody2D> ();

        //load
        freezingParticle = Resources.Load<GameObject> (freezingPath);
        deadParticle = Resources.Load<GameObject>(deadPath);

        //DOTween
        transform.DOShakeScale (0.3f, 1, 10, 90);
        // The shake lasts exactly setReadyTime so it ends when the charge starts.
        transform.DOShakePosition (setReadyTime, 0.5f, 50, 90, false);

        //start ready
        StartCoroutine (Shot ());
	}

    void Update()
    {
        if (GameControl.allMinionIsDead)
        {
            Dead();
        }
    }

    IEnumerator Shot ()
	{
		yield return new WaitForSeconds (setReadyTime);

		//set ready
		shotMode = true;
		// Aimed once at launch; a player who moves afterwards can dodge it.
		dir = player.transform.position - transform.position;
		dir.Normalize ();
		move = dir * setMoveSpeed;
		minionRigidbody2D.AddForce (move);
        Destroy(runReadyParticle);
	}

	void OnTriggerEnter2D (Collider2D obj)
	{
		//bump player
		if (obj.gameObject.tag == "Player") {
			// A charging minion freezes the player whether or not the shield is up; before launch
			// only a shielded touch destroys it.
			if (shotMode) {
                player.freezingTime = setFreezingTime;

                //feedback
                FeedbackControl.shakeCamera = 2;
                Instantiate (freezingParticle, obj.transform.position, Quaternion.identity);

                //destroy
                Dead();
            } else if(player.shield)
            {
                if(player.name == "Player03(Clone)")
                {
                    player.skillCollection = true;
                }
                Dead();
            }
		}
        
        //bump wall
        if (obj.gameObject.tag == "Wall")
        {
            Dead();
        }

        //bump player skill
        if (obj.gameObject.tag == "SkillDestroy" || obj.gameObject.tag == "SkillDamage")
        {
            Dead();
        }
    }

    void Dead()
    {
        if (!isBoss03)
        {
            GameControl.score++;
        }
        FeedbackControl.scoreFeedback = true;
        Instantiate(deadParticle, transform.position, Quaternion.identity);
        MusicControl.seCall = 3;
        Destroy(gameObject);
    }
}
