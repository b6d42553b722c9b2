/*
 * Holds a raycast helper that returns the GameObject whose collider is hit first from a screen
 * point, or null.
 */
using UnityEngine;

public class GameAbstruct : MonoBehaviour {

	public GameAbstruct()
	{
		
	}
	
	/**
 	* ここから使うこと
 	*/
	GameObject GetRaycastObj(Camera c, Vector2 pos)
	{
		RaycastHit hit = new RaycastHit();
		Ray ray = c.ScreenPointToRay( pos );
		if ( Physics.Raycast( ray, out hit) ) {
			return hit.collider.gameObject;
		}
		return null;
	}
}
