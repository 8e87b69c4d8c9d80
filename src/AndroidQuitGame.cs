/*
 * Closes the application when this object receives a click message.
 */
using UnityEngine;

public class AndroidQuitGame : MonoBehaviour
{
    void OnClick()
    {
        Application.Quit();
    }
}
