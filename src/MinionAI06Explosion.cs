using UnityEngine;
using DG.Tweening;

/// <summary>
/// Explosion area left by MinionAI06; it freezes the player on touch with or without a shield.
/// </summary>
public class MinionAI06Explosion:MonoBehaviour{
	private PlayerControl player;

    //feedback setting
    public float setFreezingTime = 1.5f;//freezing time

    private GameObject freezingParticle;

    void Start (){
		//assigned value
		player = GameObject.FindGameObjectWithTag ("Player").GetComponent<PlayerControl> ();

        // Character 3 takes 70% of the freeze, e.g. 1.5 becomes 1.05 seconds.
        if(PlayerPrefs.GetInt("CurrentPlayer") == 3)
        {
            setFreezingTime = setFreezingTime * 0.7f;
        }

        //load
        freezingParticle = Resources.Load<GameObject> ("Particle/Enemy/Minion07Freezing");
	}

	void OnTriggerEnter2D (Collider2D obj)
	{
		//bump player
		if (obj.gameObject.tag == "Player") {
			// Each new entry resets the freeze to the full time rather than adding to it.
			player.freezingTime = setFreezingTime;
			Instantiate (freezingParticle, obj.transform.position, Quaternion.identity);
		}
	}
}
