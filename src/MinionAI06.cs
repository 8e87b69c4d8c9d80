using UnityEngine;
using System.Collections;
using DG.Tweening;

/// <summary>
/// Hitting it does not kill it; it stops, changes colour and explodes two seconds later.
/// </summary>
public class MinionAI06 : MonoBehaviour
{
    private Crystal crystal;
    private PlayerControl player;

    private Vector3 dir;
    private Vector3 move;

    private Rigidbody2D minionRigidbody2D;
    private TweenColor tweenColor;
    private BoxCollider2D boxCollider2D;

    public float setMoveSpeed = 20f;//move speed
    public float setExplosionReady = 2f;//Time to start ready
    public bool isBoss03 = false;

    private GameObject diamond;
    private GameObject deadParticle;
    private GameObject explosionParticle;

    void Start()
    {
        //assigned value
        crystal = GameObject.FindGameObjectWithTag("Crystal").GetComponent<Crystal>();
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControl>();

        //add force
        minionRigidbody2D = GetComponent<Rigidbody2D>();
        dir = crystal.transform.position - transform.position;
        dir.Normalize();
        move = dir * setMoveSpeed;
        minionRigidbody2D.AddForce(move);

        tweenColor = GetComponent<TweenColor>();
        // Needed by ExplosionReady, which disables the collider so a second hit cannot restart the
        // countdown.
        boxCollider2D = GetComponent<BoxCollider2D>();

        //load
        deadParticle = Resources.Load<GameObject>("Particle/Enemy/Minion07Dead");
        explosionParticle = Resources.Load<GameObject>("Particle/Enemy/Minion07Explosion");

        //DOTween
        transform.DOShakeScale(0.3f, 1, 10, 90);
    }

    void Update()
    {
        if (GameControl.allMinionIsDead)
        {
            Dead();
        }
    }

    void OnTriggerEnter2D(Collider2D obj)
    {
        //bump crystal
        if (obj.gameObject.tag == "Crystal")
        {
            // Crystal contact or the global kill uses Dead, which gives no score or diamonds.
            GameControl.crystalHP--;
            Dead();
        }

        //bump player
        if (obj.gameObject.tag == "Player" && player.shield)
        {
            if (player.name == "Player03(Clone)")
            {
                player.skillCollection = true;
            }
            Injured();
        }

        //bump skill
        if (obj.gameObject.tag == "SkillDestroy" || obj.gameObject.tag == "SkillDamage")
        {
            StartCoroutine(ExplosionReady());
        }
    }

    IEnumerator ExplosionReady()
    {
        tweenColor.enabled = true;
        boxCollider2D.enabled = false;
        minionRigidbody2D.velocity = Vector2.zero;

        // The delay is a fixed 2 seconds; setExplosionReady is not read here.
        yield return new WaitForSeconds(2f);

        Explosion();
    }

    void Injured()
    {
        transform.DOShakeScale(0.3f, 1, 10, 90);
        FeedbackControl.shakeCamera = 1;
        MusicControl.seCall = 2;
        StartCoroutine(ExplosionReady());
    }

    void Explosion()
    {
        // In this mode the explosion still plays but gives no score or diamonds, since count stays
        // 0.
        if (!isBoss03)
        {
            GameControl.score += 4;
        }
        FeedbackControl.scoreFeedback = true;

        //drop diamonds
        int count = 0;
        if (!isBoss03)
        {
            count = Random.Range(1, 5);
        }
        diamond = Resources.Load<GameObject>("Item/Diamond");
        for (; count > 0; count--)
        {
            Instantiate(diamond, transform.position, Quaternion.identity);
        }

        FeedbackControl.shakeCamera = 3;
        Instantiate(deadParticle, transform.position, Quaternion.identity);
        Instantiate(explosionParticle, transform.position, Quaternion.identity);
        MusicControl.seCall = 3;
        Destroy(gameObject);
    }

    void Dead()
    {
        FeedbackControl.shakeCamera = 2;
        Instantiate(deadParticle, transform.position, Quaternion.identity);
        MusicControl.seCall = 3;
        Destroy(gameObject);
    }
}
