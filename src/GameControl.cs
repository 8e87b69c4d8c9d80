/*
 * Runs the game's session flow and two unlock timers that keep counting across sessions, sharing
 * state with other scripts through static fields. Awake restores the saved gift and rewarded-ad
 * state from PlayerPrefs and starts a once-a-minute GiftTimer, and OnApplicationQuit writes that
 * state back. Other code raises doStartGame or doBackToMain, and Update turns each flag into a
 * coroutine. That coroutine fades through Transition, waits out the fade, clears the previous
 * screen with ClearData and builds the next UI. A crystalHP of zero or less starts GameOver the
 * same way, and Update also copies score and getDiamond into labels that are found once a round
 * starts.
 */
using System;
using UnityEngine;

public class GameControl : MonoBehaviour
{
    public static int score;
    public static int getDiamond;
    /// <summary>
    /// A negative value means no round is running: StartGame sets 0, Transition and GameOver set
    /// -999, and ChangeTitle waits for it to reach 0.
    /// </summary>
    public static int enemyTimer = -1;
    /// <summary>
    /// Update starts GameOver once this drops to 0 or below, and Transition restores it to 1.
    /// </summary>
    public static int crystalHP = 1;
    public static bool allMinionIsDead;
    public static bool youHaveGift;
    public static bool rewardedAdsUnlock;
    /// <summary>
    /// Minutes counted toward the next gift, ticked by GiftTimer and saved across sessions while
    /// the gift is still locked.
    /// </summary>
    public static int giftTimeMin;
    public static int rewardedAdsTimeMin;
    private System.DateTime timeNow;
    private System.DateTime timeLast;
    private System.DateTime timeSpan;

    public TweenAlpha opening01;
    public TweenAlpha opening02;
    public GameObject crystal;
    public GameObject crystalBroken;
    private GameObject crystalBrokenEffect;
    private GameObject player;
    private GameObject playerTemp;
    private int playerChangeTemp;

    public bool doBackToMain;
    private GameObject mainUI;
    private GameObject mainUITemp;

    public bool doStartGame;
    private GameObject gameUI;
    private GameObject gameUITemp;

    private UILabel scoreLabel;
    private UILabel diamondLabel;

    private GameObject gameOver;
    private GameObject gameOverTemp;

    public bool setSaveClear;
    public int setFPS = 50;
    public int setGiftMinFrequency = 60;
    public int setAdsMinFrequency = 20;
    /// <summary>
    /// A value above 20 makes enemyTimer jump to this value two seconds into a round.
    /// </summary>
    public int setTestTimer;

    private void Awake()
    {
        // When ticked, this wipes all saved data, including the keys defaulted just below.
        if (setSaveClear)
            PlayerPrefs.DeleteAll();

        // A missing key reads as 0, so a fresh install starts with player 1.
        if (PlayerPrefs.GetInt("CurrentPlayer") == 0)
            PlayerPrefs.SetInt("CurrentPlayer", 1);

        if (PlayerPrefs.GetString("CurrentLanguage") == string.Empty)
            PlayerPrefs.SetString("CurrentLanguage", "en_US");

        // Fires GiftTimer at once and then every 60 seconds of scaled time.
        InvokeRepeating("GiftTimer", 0, 60);

        // LastTime is written only on quit, so an empty value means no earlier session, and the
        // else branch unlocks both rewards.
        if (PlayerPrefs.GetString("LastTime") != string.Empty)
        {
            timeNow = DateTime.Now;
            timeLast = Convert.ToDateTime(PlayerPrefs.GetString("LastTime"));
            TimeSpan timeSpan = timeNow - timeLast;

            // The gift is granted by a saved pending gift or by a gap whose day or hour part is
            // nonzero.
            if (PlayerPrefs.GetInt("YouHaveGift") == 1 || timeSpan.Days != 0 || timeSpan.Hours != 0)
            {
                youHaveGift = true;
                PlayerPrefs.SetInt("YouHaveGift", 0);
            }
            else
            {
                // Otherwise the saved count and the minutes away are merged, minus one, so after
                // GiftTimer's immediate first tick the count equals saved plus away. Example: 10
                // saved minutes and a 25-minute gap give 34, which becomes 35 after that tick.
                giftTimeMin += PlayerPrefs.GetInt("GiftTimeMin") + timeSpan.Minutes - 1;
                PlayerPrefs.SetInt("GiftTimeMin", 0);
            }

            // The rewarded-ad unlock follows the same rule, using its own saved keys.
            if (PlayerPrefs.GetInt("RewardedAdsUnlock") == 1 || timeSpan.Days != 0 || timeSpan.Hours != 0)
            {
                rewardedAdsUnlock = true;
                PlayerPrefs.SetInt("RewardedAdsUnlock", 1);
            }
            else
            {
                rewardedAdsTimeMin += PlayerPrefs.GetInt("RewardedAdsTimeMin") + timeSpan.Minutes - 1;
                PlayerPrefs.SetInt("RewardedAdsTimeMin", 0);
            }

        }
        else
        {
            youHaveGift = true;
            rewardedAdsUnlock = true;
        }

        // Caps the frame rate at setFPS (50 by default) and requests a 540x960 full-screen
        // portrait resolution.
        Application.targetFrameRate = setFPS;
        Screen.SetResolution(540, 960, true);
    }

    private void OnApplicationQuit()
    {

        // Stored as text in the current culture's format, and parsed back with Convert.ToDateTime
        // in Awake.
        PlayerPrefs.SetString("LastTime", DateTime.Now.ToString());

        // Only a still-locked reward keeps its minute count; an unlocked one is saved only as a
        // flag.
        if (youHaveGift)
            PlayerPrefs.SetInt("YouHaveGift", 1);
        else
        {
            PlayerPrefs.SetInt("YouHaveGift", 0);
            PlayerPrefs.SetInt("GiftTimeMin", giftTimeMin);
        }

        if (rewardedAdsUnlock)
            PlayerPrefs.SetInt("RewardedAdsUnlock", 1);
        else
        {
            PlayerPrefs.SetInt("RewardedAdsUnlock", 0);
            PlayerPrefs.SetInt("RewardedAdsTimeMin", rewardedAdsTimeMin);
        }
            
    }

    /// <summary>
    /// Adds one minute to each locked counter, and when a counter reaches its frequency, unlocks
    /// that reward and resets the count. Example: with setAdsMinFrequency at 20, the ad unlocks on
    /// the 20th tick after it was locked.
    /// </summary>
    private void GiftTimer()
    {
        if (!youHaveGift)
            giftTimeMin++;

        if (!rewardedAdsUnlock)
            rewardedAdsTimeMin++;

        if (giftTimeMin >= setGiftMinFrequency)
        {
            giftTimeMin = 0;
            youHaveGift = true;
        }
        if (rewardedAdsTimeMin >= setAdsMinFrequency)
        {
            rewardedAdsTimeMin = 0;
            rewardedAdsUnlock = true;
        }
            
    }

    void Start()
    {
        // Loads the UI and effect prefabs by Resources path, then shows the main menu.
        mainUI = Resources.Load<GameObject>("Others/UI Main");
        gameUI = Resources.Load<GameObject>("Others/UI Game");
        gameOver = Resources.Load<GameObject>("Others/UI Game Over");

        crystalBrokenEffect = Resources.Load<GameObject>("Others/Crystal Broken Effect");

        mainUITemp = Instantiate(mainUI, transform.position, Quaternion.identity) as GameObject;
    }

    void Update()
    {
        // Each coroutine clears its own flag before its first yield, and GameOver raises crystalHP
        // to 999 at once, so each trigger starts only one coroutine.
        if (doStartGame)
            StartCoroutine(StartGame());

        if (doBackToMain)
            StartCoroutine(BackToMain());

        // These labels are null until StartGame finds them, and Unity's null check also treats
        // them as null once ClearData destroys the game UI.
        if (scoreLabel != null)
            scoreLabel.text = "" + score;

        if (diamondLabel != null)
            diamondLabel.text = "" + getDiamond;

        if (crystalHP <= 0)
            StartCoroutine(GameOver());
    }

    private System.Collections.IEnumerator StartGame()
    {
        doStartGame = false;
        Transition();
        // Waits for the fade tween's full duration, so ClearData and the new UI run only after the
        // fade has played.
        yield return new WaitForSeconds(opening01.duration);

        ClearData();
        // A value of 0 marks the round as running.
        enemyTimer = 0;
        gameUITemp = Instantiate(gameUI, transform.position, Quaternion.identity) as GameObject;
        // Parented under UI Root so the path lookups below resolve; "(Clone)" is the suffix
        // Instantiate adds to the copy's name.
        gameUITemp.transform.parent = GameObject.Find("UI Root").transform;
        ChangePlayer();
        MusicControl.bgmCall = 1;
        MusicControl.audioOFF = false;

        yield return new WaitForEndOfFrame();
        scoreLabel = GameObject.Find("/UI Root/UI Game(Clone)/Score").GetComponent<UILabel>();
        diamondLabel = GameObject.Find("/UI Root/UI Game(Clone)/Diamond Label").GetComponent<UILabel>();

        if (setTestTimer > 20)
        {
            yield return new WaitForSeconds(2);
            enemyTimer = setTestTimer;
        }
    }

    private System.Collections.IEnumerator BackToMain()
    {
        doBackToMain = false;
        Transition();
        yield return new WaitForSeconds(opening01.duration);

        ClearData();
        mainUITemp = Instantiate(mainUI, transform.position, Quaternion.identity) as GameObject;
        MusicControl.bgmCall = 0;
        MusicControl.audioOFF = false;
    }

    private System.Collections.IEnumerator GameOver()
    {
        crystalHP = 999;

        // Quarter-speed slow motion; the 0.25 s wait uses scaled time, so it lasts about one real
        // second.
        Time.timeScale = 0.25f;
        Instantiate(crystalBrokenEffect, transform.position, Quaternion.identity);
        yield return new WaitForSeconds(0.25f);
        Time.timeScale = 1f;

        enemyTimer = -999;
        crystal.SetActive(false);
        crystalBroken.SetActive(true);
        gameOverTemp = Instantiate(gameOver, transform.position, Quaternion.identity) as GameObject;
        MusicControl.bgmCall = 2;
    }

    /// <summary>
    /// Shared start of StartGame and BackToMain: fades the audio out and replays both fade tweens
    /// from the beginning. It also resets crystal health, time scale and enemyTimer, so no pause,
    /// slow motion or lost round carries over.
    /// </summary>
    private void Transition()
    {
        MusicControl.audioOFF = true;
        opening01.ResetToBeginning();
        opening02.ResetToBeginning();
        opening01.PlayForward();
        opening02.PlayForward();
        crystalHP = 1;
        Time.timeScale = 1;
        enemyTimer = -999;
    }

    /// <summary>
    /// Resets the round's score and destroys whichever menu, game, game-over and player instances
    /// exist. It then restores the intact crystal and requests garbage collection and the unloading
    /// of unreferenced assets.
    /// </summary>
    private void ClearData()
    {
        score = 0;
        getDiamond = 0;

        Destroy(mainUITemp);
        Destroy(gameUITemp);
        Destroy(gameOverTemp);
        Destroy(playerTemp);

        crystal.SetActive(true);
        crystalBroken.SetActive(false);

        System.GC.Collect();
        Resources.UnloadUnusedAssets();
    }

    private void ChangePlayer()
    {
        // The prefab path comes from the saved player number: player 3 loads "Player/Player03",
        // whose instance PlayerControl recognizes as "Player03(Clone)".
        player = Resources.Load<GameObject>("Player/Player0" + PlayerPrefs.GetInt("CurrentPlayer"));
        playerTemp = Instantiate(player, transform.position, Quaternion.identity) as GameObject;
        playerTemp.transform.position = new Vector2(0, 6);
    }
}
