using UnityEngine;

[System.Serializable]
public class ItemManager : MonoBehaviour
{

	//to record all kinds of the gameObject.tag that need to be spawn
	public GameObject[] objects;
	public float spawnTime = 7f;
	public GameObject gameController;

	// Use this for initialization
	public virtual void  Start ()
	{
		//start to spawn after 4 sec of the game begin
		if (((GameController)  gameController.GetComponent(typeof(GameController))).isPlaying)
			InvokeRepeating ("Spawn", 4, spawnTime);
	}
	
	// Update is called once per frame
	public virtual void  Update ()
	{
		if(!((GameController)  gameController.GetComponent(typeof(GameController))).isPlaying)
			clearItems ();
	}


	public virtual void  Spawn ()
	{
		Vector3 gridArea = new Vector3 (6, 1, 6);
		spawnRandomItem (objects, gridArea);
	}
	
	public virtual void  clearItems ()
	{
		int i = 0;
		// Every object carrying a prefab's tag is destroyed, and this runs every frame while not
		// playing.
		while (i < objects.Length) {
			string objectTag = objects [i].tag;
			GameObject[] existObjects = GameObject.FindGameObjectsWithTag (objectTag);
			//start to iterate and destory them one by one 
			foreach (GameObject item in existObjects)
				Destroy (item);
			i++;
		}
	}
	
	
	public virtual void  spawnRandomItem (GameObject[] objectList, Vector3 area)
	{
		//choose where to spawn an item
		Vector2 rand2 = new Vector2 (Random.value * area.x, Random.value * area.z);
		// A 6 by 6 area offset by -3 gives x and z in -3..3; Random.value 0.5 gives 0.
		Vector3 pos = new Vector3 (-3 + rand2.x, 1, -3 + rand2.y);
		//pick a random kind of item
		int i = Random.Range (0, objectList.Length);
		Instantiate (objectList [i], pos, objectList [i].transform.rotation);
	}
}
