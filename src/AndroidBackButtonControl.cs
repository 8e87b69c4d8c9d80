/*
 * Sets the shared back-button lock when this object starts and clears it when the object is
 * clicked.
 */
using UnityEngine;

public class AndroidBackButtonControl : MonoBehaviour
{
    void Start()
    {
        AndroidBackButton.backButtonLock = true;
    }

    void OnClick()
    {
        AndroidBackButton.backButtonLock = false;
    }
}
