/*
 * When Escape (raised by Android's back key) is pressed, spawns a quit prompt from a Resources
 * prefab. It does nothing if a prompt is already open or the shared lock is set.
 */
using UnityEngine;

public class AndroidBackButton : MonoBehaviour
{
    public static bool backButtonLock;
    public string uiString;
    private GameObject uiQuit;
    private GameObject uiQuitTemp;

    void Start()
    {
        uiQuit = Resources.Load<GameObject>(uiString);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && uiQuitTemp == null && !backButtonLock)
        {
            MusicControl.seCall = 1;
            uiQuitTemp = Instantiate(uiQuit, transform.position, Quaternion.identity) as GameObject;
        }
    }
}
