/*
 * Calls PlayTv with the AudioSource of the s2m object.
 */
using UnityEngine;

public class EndWall : MonoBehaviour {

	public GameObject s2m = null;


	void PlayTv()
	{
		s2m.GetComponent<S2Manager>().s.PlayTv(s2m.GetComponent<AudioSource>() );
	}
}
