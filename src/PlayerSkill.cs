/*
 * Runs one skill button: a click spawns up to two skill prefabs and starts a cooldown, during
 * which the button fills up and ignores clicks. The cooldown length comes from the saved level for
 * setPlayerNumber.
 */
using UnityEngine;

public class PlayerSkill : MonoBehaviour
{
    public string path = "Player/Skill/";
    public string path2 = string.Empty;
    public int setPlayerNumber;
    public float setLv1Cooldown = 120;
    private GameObject createSomething;
    private GameObject createSomething2;
    private bool isReady = true;
    private float timer;
    private UISprite uiSprite;
    private BoxCollider2D boxCollider2D;

    void Start()
    {
        // An empty path skips that prefab, so OnClick spawns only what was loaded.
        if(path != string.Empty)
            createSomething = Resources.Load<GameObject>(path);

        if(path2 != string.Empty)
            createSomething2 = Resources.Load<GameObject>(path2);

        uiSprite = GetComponent<UISprite>();
        boxCollider2D = GetComponent<BoxCollider2D>();

        // The key is "Skill0" plus setPlayerNumber, such as "Skill03", the same key PlayerControl
        // reads. Levels 1 to 4 cut 5 s each (115 down to 100), levels 5 to 8 cut 10 s each (90
        // down to 60), and other values keep 120.
        if (PlayerPrefs.GetInt("Skill0" + setPlayerNumber) == 1)
            setLv1Cooldown = 115;
        else if (PlayerPrefs.GetInt("Skill0" + setPlayerNumber) == 2)
            setLv1Cooldown = 110;
        else if (PlayerPrefs.GetInt("Skill0" + setPlayerNumber) == 3)
            setLv1Cooldown = 105;
        else if (PlayerPrefs.GetInt("Skill0" + setPlayerNumber) == 4)
            setLv1Cooldown = 100;
        else if (PlayerPrefs.GetInt("Skill0" + setPlayerNumber) == 5)
            setLv1Cooldown = 90;
        else if (PlayerPrefs.GetInt("Skill0" + setPlayerNumber) == 6)
            setLv1Cooldown = 80;
        else if (PlayerPrefs.GetInt("Skill0" + setPlayerNumber) == 7)
            setLv1Cooldown = 70;
        else if (PlayerPrefs.GetInt("Skill0" + setPlayerNumber) == 8)
            setLv1Cooldown = 60;

    }

    void Update()
    {
        if (!isReady)
        {
            // Uses scaled time, so the cooldown halts while the game is paused.
            timer += Time.deltaTime;

            if (timer >= setLv1Cooldown)
            {
                timer = 0;
                isReady = true;
            }

            // Example: a 100 s cooldown with 25 s elapsed gives a fill of 0.25.
            uiSprite.fillAmount = timer / setLv1Cooldown;
            uiSprite.color = Color.white;
            // Disabling the collider blocks clicks during the cooldown.
            boxCollider2D.enabled = false;
        }
        else
        {
            uiSprite.fillAmount = 1f;
            uiSprite.color = new Color(1f, 1f, 0, 1f);
            boxCollider2D.enabled = true;
        }
    }

    void OnClick()
    {
        isReady = false;

        if (createSomething != null)
            Instantiate(createSomething, transform.position, Quaternion.identity);

        if (createSomething2 != null)
            Instantiate(createSomething2, transform.position, Quaternion.identity);
    }
}
