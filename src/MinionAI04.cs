using UnityEngine;
using DG.Tweening;

/// <summary>
/// Splits into three small minions when killed by any cause but the crystal, including the global
/// kill flag.
/// </summary>
public class MinionAI04:MonoBehaviour{
	private Crystal crystal;
	private PlayerControl player;

	private Vector3 dir;
	private Vector3 move;

	private Rigidbody2D minionRigidbody2D;

	public float setMoveSpeed = 40f;//move speed
	public float setSplitRange = 1f;//place of the split

    private GameObject minion04Small;
    private GameObject deadParticle;

    void Start (){
		//assigned value
		crystal = GameObject.FindGameObjectWithTag ("Crystal").GetComponent<Crystal> ();
		player = GameObject.FindGameObjectWithTag ("Player").GetComponent<PlayerControl> ();

		//add Force
		minionRigidbody2D = GetComponent<Rigidbody2D> ();
        minion04Small = Resources.Load<GameObject>("Enemy/Minion04(Small)");
        dir = crystal.transform.position - transform.position;
		dir.Normalize ();
		move = dir * setMoveSpeed;
		minionRigidbody2D.AddForce (move);

        //load
        deadParticle = Resources.Load<GameObject>("Particle/Enemy/Minion04Dead");

        //DOTween
        transform.DOShakeScale (0.3f, 1, 10, 90);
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
			// Reaching the crystal costs 4 HP, matching the three small ones plus itself it would
			// otherwise release.
			GameControl.crystalHP-=4;
			Dead (false);
		}

		//bump player
		if (obj.gameObject.tag == "Player" && player.shield) {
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

    void Dead(bool split = true)
    {
        GameControl.score++;
        FeedbackControl.scoreFeedback = true;

        //feedback
        Instantiate(deadParticle, transform.position, Quaternion.identity);
        FeedbackControl.shakeCamera = 1;
        MusicControl.seCall = 2;

        // Divided into 3
        Vector2 dividePos01 = new Vector2(Random.Range(transform.position.x - setSplitRange, transform.position.x + setSplitRange), Random.Range(transform.position.y + 0.3f, transform.position.y + setSplitRange));
        Vector2 dividePos02 = new Vector2(Random.Range(transform.position.x - setSplitRange, transform.position.x + setSplitRange), Random.Range(transform.position.y + 0.3f, transform.position.y + setSplitRange));
        Vector2 dividePos03 = new Vector2(Random.Range(transform.position.x - setSplitRange, transform.position.x + setSplitRange), Random.Range(transform.position.y + 0.3f, transform.position.y + setSplitRange));
        if (split)
        {
            Instantiate(minion04Small, dividePos01, Quaternion.identity);
            Instantiate(minion04Small, dividePos02, Quaternion.identity);
            Instantiate(minion04Small, dividePos03, Quaternion.identity);
        }

        Destroy(gameObject);
    }
}
