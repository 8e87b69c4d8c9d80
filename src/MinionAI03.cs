using UnityEngine;
using System.Collections;
using DG.Tweening;

/// <summary>
/// A tough minion with hit points; its starting HP is also its score value, and the boss variant is
/// pinned in place.
/// </summary>
public class MinionAI03:MonoBehaviour
{
    private Crystal crystal;
    private PlayerControl player;

    private Vector3 dir;
    private Vector3 move;

    private int score;

    private Rigidbody2D minionRigidbody2D;
    private float invincibleTime;

    public bool isBoss;
    private EnemyLair enemyLair;

    public float setMoveSpeed = 35f;
    public float setHp = 4f;
    public float setInvincibleTime = 0.24f;
    public float setDoTweenFixTime = 0.3f;

    private GameObject diamond;
    private GameObject deadParticle;

    public string deadParticlePath = "Particle/Enemy/Minion03Dead";

    void Start()
    {
        //assigned value
        crystal = GameObject.FindGameObjectWithTag("Crystal").GetComponent<Crystal>();
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControl>();

        //save score
        score = (int)setHp;

        if(PlayerPrefs.GetInt("CurrentPlayer") == 4)
        {
            // Character 4 cuts HP to 67%, e.g. 4 becomes 2.68, which takes three hits instead of
            // four.
            setHp *= 0.67f;
        }

        if (isBoss)
        {
            // The boss gets no push and instead reports its death to the lair on the main camera.
            enemyLair = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<EnemyLair>();
        }
        else
        {
            //add Force
            minionRigidbody2D = GetComponent<Rigidbody2D>();
            dir = crystal.transform.position - transform.position;
            dir.Normalize();
            move = dir * setMoveSpeed;
            minionRigidbody2D.AddForce(move);
        }

        //load
        deadParticle = Resources.Load<GameObject>(deadParticlePath);

        //DOTween
        transform.DOShakeScale(0.3f, 1, 10, 90);
    }

    void Update()
    {
        //dead check
        if (setHp <= 0f)
        {
            Dead();
        }
        else if (GameControl.allMinionIsDead)
        {
            Dead();
        }

        if (isBoss)
        {
            // Pinning the boss every frame overrides any physics or shake movement.
            transform.position = new Vector2(0, 3.5f);
        }
    }

    /// <summary>
    /// Leaves invincibleTime nonzero for the window; the tiny subtraction still keeps it nonzero
    /// since it starts at setInvincibleTime.
    /// </summary>
    IEnumerator Invincible()
    {
        invincibleTime -= 0.01f;
        yield return new WaitForSeconds(setInvincibleTime);
        invincibleTime = 0f;
    }

    IEnumerator FixedDoTween()
    {
        yield return new WaitForSeconds(setDoTweenFixTime);
        // Restores the resting scale after the shake so stacked shakes do not leave it distorted.
        transform.localScale = new Vector3(0.8f, 0.8f, 1f);
    }

    /// <summary>
    /// Stay rather than Enter lets a lingering skill or shield hit again after each invincibility
    /// window.
    /// </summary>
    void OnTriggerStay2D(Collider2D obj)
    {
        //bump crystal
        if (obj.gameObject.tag == "Crystal")
        {
            // No invincibility check, so the crystal takes one HP and the minion dies on first
            // contact.
            GameControl.crystalHP--;
            Dead();
        }

        if (invincibleTime == 0f)
        {
            //bump player
            if (obj.gameObject.tag == "Player" && player.shield)
            {
                Injured();

                if(player.name == "Player03(Clone)")
                {
                    player.skillCollection = true;
                }
            }

            //bump player skill
            if (obj.gameObject.tag == "SkillDamage")
            {
                Injured();
            }
            else if (obj.gameObject.tag == "SkillDestroy")
            {
                Injured();
                // A destroy skill costs 11 HP in total with the Injured call, enough to kill any
                // default minion.
                setHp -= 10;
            }
        }
    }

    void Injured()
    {
        setHp--;
        transform.DOShakeScale(0.3f, 1, 10, 90);
        invincibleTime = setInvincibleTime;
        FeedbackControl.shakeCamera = 1;
        MusicControl.seCall = 2;
        StartCoroutine(Invincible());
        StartCoroutine(FixedDoTween());
    }

    void Dead()
    {
        GameControl.score += score;
        FeedbackControl.scoreFeedback = true;

        int count;
        if (!isBoss)
        {
            count = Random.Range(1, 5);
        }
        else
        {
            // Integer Range excludes the top: 1 to 4 diamonds normally, 30 to 39 for the boss.
            count = Random.Range(30, 40);
        }
        diamond = Resources.Load<GameObject>("Item/Diamond");
        for (; count > 0; count--)
        {
            Instantiate(diamond, transform.position, Quaternion.identity);
        }

        Instantiate(deadParticle, transform.position, Quaternion.identity);

        FeedbackControl.shakeCamera = 1;
        MusicControl.seCall = 3;

        //boss dead
        if (isBoss)
        {
            enemyLair.bossDead = true;
            // Slow motion is set globally and stays until some other code restores Time.timeScale.
            Time.timeScale = 0.25f;
        }

        Destroy(gameObject);
    }
}
