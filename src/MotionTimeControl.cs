/*
 * Resets the time scale to 1 on start, then restores normal speed after 0.25 scaled seconds at any
 * other nonzero scale.
 */
using UnityEngine;

public class MotionTimeControl : MonoBehaviour
{
    private float t;

    void Start()
    {
        Time.timeScale = 1;
    }

    void Update()
    {
        if (Time.timeScale != 1)
        {
            t += Time.deltaTime;
            if (t >= 0.25f)
            {
                t = 0;
                Time.timeScale = 1;
            }
        }
    }
}
