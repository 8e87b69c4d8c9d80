/*
 * Turns on the linked object once, setTime seconds of scaled game time after this component
 * starts.
 */
using UnityEngine;

public class ActivatedSomething : MonoBehaviour
{
    public float setTime;
    public GameObject something;

    private System.Collections.IEnumerator Start()
    {
        yield return new WaitForSeconds(setTime);
        something.SetActive(true);
    }
}
