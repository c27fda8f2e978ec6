/*
 * Every spawnTime seconds after a 3-second delay, while GameController.isPlaying is true, places
 * one randomly chosen prefab from objects at a random point on an 8 by 7 area.
 */
using UnityEngine;

[System.Serializable]
public class ItemManager_ori : MonoBehaviour {

	public GameObject[] objects;
	public float spawnTime = 10f;
	public GameObject gameController;
	
	// Use this for initialization
	public virtual void  Start ()
	{
		InvokeRepeating ("Spawn", 3, spawnTime);
	}
	
	public virtual void  Spawn ()
	{
		if (((GameController)  gameController.GetComponent(typeof(GameController))).isPlaying)
		{
			//spawns the collecitem in random location
			Vector3 gridArea = new Vector3(8,1,7);
			spawnRandomItem(objects,gridArea);

		}
	}
	
	public virtual void  spawnRandomItem (GameObject[] objectList, Vector3 area)
	{
		Vector2 rand2 = new Vector2(Random.value * area.x , Random.value * area.z);
		// The random offsets span x from -4 to 4 and z from -3 to 4, at height 1.
		Vector3 pos = new Vector3(-4 + rand2.x ,1,-3 + rand2.y);
		int i = Random.Range(0,objectList.Length);
		Instantiate(objectList[i], pos, objectList[i].transform.rotation);
	}
}
