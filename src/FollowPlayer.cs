/*
 * Each frame, places this object at the Player-tagged object found in Start, offset by positionY
 * on the y axis.
 */
using UnityEngine;

public class FollowPlayer : MonoBehaviour
{
    public float positionY;
    private GameObject player;

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
    }

    void Update()
    {
        transform.position = new Vector3(player.transform.position.x, player.transform.position.y + positionY, player.transform.position.z);
    }
}
