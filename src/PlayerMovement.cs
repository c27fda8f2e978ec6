using UnityEngine;

[System.Serializable]
public class PlayerMovement : MonoBehaviour
{

	//0 is the left player (W/S), 1 the right one (Up/Down)
	public int playerIndex;
	public float speed = 10f;

	public virtual void  FixedUpdate ()
	{
		Vector3 velocity = rigidbody.velocity;
		// Cleared each step so the paddle stops when no key is held.
		velocity.z = 0;
		if (Input.GetKey (playerIndex == 0 ? "w" : "up"))
			velocity.z = speed;
		if (Input.GetKey (playerIndex == 0 ? "s" : "down"))
			velocity.z = -speed;
		rigidbody.velocity = velocity;
	}
}
