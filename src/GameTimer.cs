/*
 * Counts whole seconds of scaled play time, starting one second after Start, and shows them as
 * mm:ss.
 */
using UnityEngine;

public class GameTimer : MonoBehaviour
{
    public UILabel uiLabel;

    private int sec;
    private int min;

    void Start()
    {
        InvokeRepeating("Timer", 1, 1);
    }

    private void Timer()
    {
        sec++;
        if (sec == 60)
        {
            min++;
            sec = 0;
        }
    }

    void Update()
    {
        // The four cases pad each field to two digits: 3 min 7 s shows "03:07" and 12 min 45 s
        // shows "12:45".
        if (min <= 9 && sec <= 9)
        {
            uiLabel.text = "0" + min + ":0" + sec;
        }

        if (min <= 9 && sec > 9)
        {
            uiLabel.text = "0" + min + ":" + sec;
        }

        if (min > 9 && sec <= 9)
        {
            uiLabel.text = "" + min + ":0" + sec;
        }

        if (min > 9 && sec > 9)
        {
            uiLabel.text = "" + min + ":" + sec;
        }
    }
}
