/*
 * Moves the player in dashes toward screen taps and manages the freeze and the Ice Demon skill
 * charge. Update converts each tap to world space and starts a rush, which RushTime ends after
 * setRushTime seconds by calling RushStop. Update also starts FreezingTime when another script
 * sets freezingTime. During a rush, shield is true and the collider grows to setAura. Other
 * scripts raise skillCollection; each raise charges the Player03 skill, which fires once the count
 * reaches setSkill03Lv1Count.
 */
using UnityEngine;

public class PlayerControl : MonoBehaviour
{
    public float setRushTime = 0.25f;
    public int setRushStrength = 1000;
    public float setAura = 0.7f;
    public int setSkill03Lv1Count = 12;
    private Camera gameCamera;
    private Vector3 tapPosition;
    private Vector3 rushDirection;
    private Vector3 rush;
    private float rushTime;
    public bool shield;
    /// <summary>
    /// Set from outside to freeze the player for that many seconds; FreezingTime clears it.
    /// </summary>
    public float freezingTime;
    private bool freezing;
    private Rigidbody2D playerRigidbody2D;
    private CircleCollider2D body;
    public bool skillCollection;
    private UISprite skill03UI;
    private int skillCount;
    private GameObject skill03Particle;
    private GameObject skill03ReadyParticle;
    public ParticleSystem rushParticle;
    public ParticleSystem rushParticle2;
    public ParticleSystem rushParticle3;
    public ParticleSystem rushParticle4;
    private GameObject tapParticle;
    private GameObject rushgroundParticle;

    void Start()
    {
        gameCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
        playerRigidbody2D = GetComponent<Rigidbody2D>();
        body = GetComponent<CircleCollider2D>();

        // Only the Player03 instance loads its skill UI and effects.
        if (name == "Player03(Clone)")
        {
            skill03UI = GameObject.Find("/UI Root/UI Game(Clone)/Skill Ice Demon/Skill Ice Demon bg").GetComponent<UISprite>();
            skill03Particle = Resources.Load<GameObject>("Player/Skill/Skill03");
            skill03ReadyParticle = Resources.Load<GameObject>("Player/Skill/Skill03Ready");

            // Saved levels 1 to 8 lower the pickups needed from 12 to 12 minus the level (level 3
            // needs 9); any other value keeps 12.
            if (PlayerPrefs.GetInt("Skill03") == 1)
                setSkill03Lv1Count = 11;
            else if (PlayerPrefs.GetInt("Skill03") == 2)
                setSkill03Lv1Count = 10;
            else if (PlayerPrefs.GetInt("Skill03") == 3)
                setSkill03Lv1Count = 9;
            else if (PlayerPrefs.GetInt("Skill03") == 4)
                setSkill03Lv1Count = 8;
            else if (PlayerPrefs.GetInt("Skill03") == 5)
                setSkill03Lv1Count = 7;
            else if (PlayerPrefs.GetInt("Skill03") == 6)
                setSkill03Lv1Count = 6;
            else if (PlayerPrefs.GetInt("Skill03") == 7)
                setSkill03Lv1Count = 5;
            else if (PlayerPrefs.GetInt("Skill03") == 8)
                setSkill03Lv1Count = 4;
        }

        tapParticle = Resources.Load<GameObject>("Particle/Tap");
        rushgroundParticle = Resources.Load<GameObject>("Particle/RushGround");
    }

    void Update()
    {
        // The screen point is projected 10 units in front of the camera.
        tapPosition = gameCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10));

        // Taps count only at normal speed, so they are ignored while paused (scale 0) or in slow
        // motion.
        if (Input.GetMouseButtonDown(0) && Time.timeScale == 1)
        {
            Instantiate(tapParticle, tapPosition, Quaternion.identity);

            // rushTime is 0 only when no rush is running, and taps below world y -4 start no rush.
            if (rushTime == 0 && !freezing && tapPosition.y >= -4)
            {
                // Velocity is cleared first so the dash does not add to earlier motion.
                playerRigidbody2D.velocity = Vector2.zero;
                rushTime = setRushTime;
                shield = true;
                rushDirection = tapPosition - transform.position;
                rushDirection.Normalize();
                rush = rushDirection * setRushStrength;
                // Applies a force of setRushStrength (1000 by default) along the unit direction
                // toward the tap.
                playerRigidbody2D.AddForce(rush, ForceMode2D.Force);
                Instantiate(rushgroundParticle, transform.position, Quaternion.identity);

                // Each trail is optional and null-checked.
                if (rushParticle != null)
                    rushParticle.enableEmission = true;
                if (rushParticle2 != null)
                    rushParticle2.enableEmission = true;
                if (rushParticle3 != null)
                    rushParticle3.enableEmission = true;
                if (rushParticle4 != null) 
                    rushParticle4.enableEmission = true;

                MusicControl.seCall = 4;
            }

            // While frozen, a tap gives only camera shake and the ice sound.
            if (freezing)
            {
                FeedbackControl.shakeCamera = 1;
                MusicControl.seCall = 6;
            }
        }

        // RushTime lowers rushTime by 0.01 before yielding, so this equality holds for one frame
        // only and the coroutine starts once per rush.
        if (rushTime == setRushTime)
            StartCoroutine(RushTime());

        // FreezingTime sets freezing before yielding, so it starts once per freeze.
        if (freezingTime > 0 && !freezing)
            StartCoroutine(FreezingTime());

        // All motion is stopped every frame while frozen.
        if (freezing)
            RushStop();

        if (skillCollection)
        {
            skillCollection = false;
            skillCount++;

            if (skillCount >= setSkill03Lv1Count)
            {
                skillCount = 0;
                skill03UI.fillAmount = 0;
                Instantiate(skill03Particle, transform.position, Quaternion.identity);
                FeedbackControl.shakeCamera = 3;
                MusicControl.seCall = 8;
            }
            else
            {
                // The bar is full one pickup before the skill fires: with 12 needed, 5 pickups
                // show 5/11 (about 0.45) and the 11th shows 1.
                if (skillCount == setSkill03Lv1Count - 1)
                    skill03UI.fillAmount = 1;
                else
                    skill03UI.fillAmount = skillCount / (setSkill03Lv1Count - 1f);

                Instantiate(skill03ReadyParticle, transform.position, Quaternion.identity);
            }
        }
    }

    private System.Collections.IEnumerator RushTime()
    {
        rushTime -= 0.01f;
        // The collider grows to setAura for the dash, and RushStop shrinks it back to 0.1.
        body.radius = setAura;
        yield return new WaitForSeconds(setRushTime);
        // Setting this to 0 permits the next rush.
        rushTime = 0;
        RushStop();
    }

    private System.Collections.IEnumerator FreezingTime()
    {
        freezing = true;
        yield return new WaitForSeconds(freezingTime);
        freezing = false;
        freezingTime = 0;
    }

    /// <summary>
    /// Ends a dash: stops motion, drops the shield, shrinks the collider and turns off the trails.
    /// </summary>
    private void RushStop()
    {
        playerRigidbody2D.velocity = Vector2.zero;
        shield = false;
        body.radius = 0.1f;

        if (rushParticle != null)
            rushParticle.enableEmission = false;
        if (rushParticle2 != null)
            rushParticle2.enableEmission = false;
        if (rushParticle3 != null)
            rushParticle3.enableEmission = false;
        if (rushParticle4 != null)
            rushParticle4.enableEmission = false;
    }
}
