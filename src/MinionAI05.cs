using UnityEngine;
using System.Collections;
using DG.Tweening;

/// <summary>
/// Shakes for setReadyTime, then rams the crystal; hits before launch give a smaller reward than
/// hits after.
/// </summary>
public class MinionAI05:MonoBehaviour
{
    private Crystal crystal;
    private PlayerControl player;

    private Vector3 dir;
    private Vector3 move;

    private Rigidbody2D minionRigidbody2D;
    private bool shotMode;

    public float setMoveSpeed = 600f;//move speed
    public float setReadyTime = 4f;//Time to start ready

    //feedback setting
    public float setFreezingTime = 0.1f;//freezing time

    private GameObject diamond;
    private GameObject explosionParticle, deadParticle;

    public string explosionParticlePath = "Particle/Enemy/Minion05Explosion";
    public string deadParticlePath = "Particle/Enemy/Minion05Dead";
    public GameObject runReadyParticle;

    void Start ()
    {
        //assigned value
        crystal = GameObject.FindGameObjectWithTag ("Crystal").GetComponent<Crystal> ();
        player = GameObject.FindGameObjectWithTag ("Player").GetComponent<PlayerControl> ();

        //get
        minionRigidbody2D = GetComponent<Rigidbody2D> ();

        //load
        explosionParticle = Resources.Load<GameObject> (explosionParticlePath);
        deadParticle = Resources.Load<GameObject> (deadParticlePath);

        //DOTween
        transform.DOShakeScale (0.3f, 1, 10, 90);
        // The shake length matches the wait before launch.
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
        dir = crystal.transform.position - transform.position;
        dir.Normalize ();
        move = dir * setMoveSpeed;
        minionRigidbody2D.AddForce (move);
        Destroy(runReadyParticle);
    }

    /// <summary>
    /// Launched hits always explode for 4 points; pre-launch hits only die for 2. The skill tags
    /// here differ from other minions.
    /// </summary>
    void OnTriggerEnter2D (Collider2D obj)
    {
        //shot ready
        if (shotMode)
        {
            //bump crystal
            if (obj.gameObject.tag == "Crystal")
            {
                // Reaching the crystal still counts as an explosion, so it scores and drops a
                // diamond.
                GameControl.crystalHP--;
                Explosion();
            }

            //bump player
            if (obj.gameObject.tag == "Player" && player.shield)
            {
                // Freezes only when the shield is up, unlike MinionAI02.
                player.freezingTime = setFreezingTime;

                // Checks the collider's object name, not the cached player, so it reads the
                // component again from it.
                if (obj.name == "Player03(Clone)")
                {
                    obj.gameObject.GetComponent<PlayerControl>().skillCollection = true;
                }

                Explosion();
            }

            //bump player skill
            if (obj.gameObject.tag == "SkillDestroy" || obj.gameObject.tag == "SkillDamageLv1" || obj.gameObject.tag == "SkillDamageLv2")
            {
                Explosion();
            }
        }
        else
        {
            //bump player
            if (obj.gameObject.tag == "Player" && player.shield)
            {
                if (obj.name == "Player03(Clone)")
                {
                    obj.gameObject.GetComponent<PlayerControl>().skillCollection = true;
                }
                Dead();
            }

            //bump player skill
            if (obj.gameObject.tag == "SkillDestroy" || obj.gameObject.tag == "SkillDamageLv1" || obj.gameObject.tag == "SkillDamageLv2")
            {
                Dead();
            }
        }
    }

    void Explosion()
    {
        GameControl.score += 4;
        FeedbackControl.scoreFeedback = true;

        //definitely drop a diamond
        diamond = Resources.Load<GameObject>("Item/Diamond");
        Instantiate(diamond, transform.position, Quaternion.identity);

        FeedbackControl.shakeCamera = 3;
        Instantiate(deadParticle, transform.position, Quaternion.identity);
        Instantiate(explosionParticle, transform.position, Quaternion.identity);
        MusicControl.seCall = 3;
        Destroy(gameObject);
    }

    void Dead()
    {
        GameControl.score += 2;
        FeedbackControl.scoreFeedback = true;

        //definitely drop a diamond
        diamond = Resources.Load<GameObject>("Item/Diamond");
        // The diamond is scattered up to 0.5 sideways and upwards so it does not sit exactly on
        // the dead minion.
        Instantiate(diamond, new Vector2(Random.Range(transform.position.x-0.5f, transform.position.x+0.5f), 
            Random.Range(transform.position.y, transform.position.y + 0.5f)), Quaternion.identity);

        Instantiate(deadParticle, transform.position, Quaternion.identity);
        MusicControl.seCall = 3;
        Destroy(gameObject);
    }
}
