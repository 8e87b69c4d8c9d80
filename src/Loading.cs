/*
 * Waits three seconds, then loads the "Game" scene asynchronously and waits for the load to
 * finish.
 */
using UnityEngine;

public class Loading : MonoBehaviour
{
    private AsyncOperation async;

    private System.Collections.IEnumerator Start()
    {
        yield return new WaitForSeconds(3f);
        async = Application.LoadLevelAsync("Game");
        yield return async;
    }
}
