using UnityEngine;
using System.Collections;

[System.Serializable]
public class BrickClear : MonoBehaviour
{

	//the ball hit this brick: clear it from the field
	public virtual IEnumerator Die ()
	{
		// The object leaves the scene only at the end of the frame.
		Destroy (gameObject);
		yield break;
	}
}
