/*
 * Shows one of six title objects, picked at random, and removes itself once a round begins.
 */
using UnityEngine;

public class ChangeTitle : MonoBehaviour
{
    public GameObject title01;
    public GameObject title02;
    public GameObject title03;
    public GameObject title04;
    public GameObject title05;
    public GameObject title06;
    private int randomTemp;

    void Start()
    {
        // The integer Range excludes its upper bound, so randomTemp is 0 to 5, one value per
        // title.
        randomTemp = Random.Range(0, 6);

        if (randomTemp == 0)
            title01.SetActive(true);
        else if (randomTemp == 1)
            title02.SetActive(true);
        else if (randomTemp == 2)
            title03.SetActive(true);
        else if (randomTemp == 3)
            title04.SetActive(true);
        else if (randomTemp == 4)
            title05.SetActive(true);
        else if (randomTemp == 5)
            title06.SetActive(true);
    }

    void Update()
    {
        // enemyTimer stays below zero outside a round, and StartGame sets it to 0.
        if (GameControl.enemyTimer >= 0)
            Destroy(gameObject);
    }
}
