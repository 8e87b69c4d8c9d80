/*
 * Plays the player's entry. After the position tween ends, it enables the collider, swaps the
 * entry effects, shakes the camera and plays the hit sound, then removes the tween and itself.
 */
using UnityEngine;

public class PlayerDebut : MonoBehaviour
{
    private CircleCollider2D circleCollider2D;
    private TweenPosition debutTween;
    public GameObject debutParticle01;
    public GameObject debutParticle02;

    void Start()
    {
        circleCollider2D = GetComponent<CircleCollider2D>();
        debutTween = GetComponent<TweenPosition>();

        StartCoroutine(Debut());
    }

    private System.Collections.IEnumerator Debut()
    {
        // Fires 0.05 s before the tween finishes; a duration of 1 with a delay of 0.5 waits 1.45
        // s.
        yield return new WaitForSeconds(debutTween.duration+ debutTween.delay - 0.05f);
        circleCollider2D.enabled = true;
        debutParticle02.SetActive(true);
        FeedbackControl.shakeCamera = 3;
        MusicControl.seCall = 2;
        Destroy(GetComponent("TweenPosition"));
        Destroy(debutParticle01);
        Destroy(GetComponent("PlayerDebut"));
    }
}
