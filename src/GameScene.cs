/*
 * Base scene component. Once SceneStart runs, it holds the Manager, GameData, GameSounds, Textures
 * and S2Animations components of the object named "Manager". It unloads unused assets when
 * destroyed and offers a raycast helper.
 */
using UnityEngine;

public class GameScene : MonoBehaviour {

	public Manager gm = null;
	public GameData d = null;
	public GameSounds s = null;
	public Textures t = null;
	public S2Animations a = null;

	// シーン実行中
	public bool running = false;

	public GameScene()
	{
		
	}

	public void SceneStart()
	{
		// Needs a GameObject named "Manager" in the scene. Otherwise GameObject.Find returns null
		// and GetComponent then throws.
		gm = GameObject.Find("Manager").GetComponent<Manager>();
		d = GameObject.Find("Manager").GetComponent<GameData>();
		s = GameObject.Find("Manager").GetComponent<GameSounds>();
		t = GameObject.Find("Manager").GetComponent<Textures>();
		a = GameObject.Find("Manager").GetComponent<S2Animations>();
	}

	void OnDestroy()
	{
		Resources.UnloadUnusedAssets();
	}

	/**
 * ここから使うこと
 */
	public GameObject GetRaycastObj(Camera c, Vector2 pos)
	{
		RaycastHit hit = new RaycastHit();
		Ray ray = c.ScreenPointToRay( pos );
		if ( Physics.Raycast( ray, out hit) ) {
			return hit.collider.gameObject;
		}
		return null;
	}
}
