using UnityEngine;

[System.Serializable]
public class AudioSpeed : MonoBehaviour
{

	/// <summary>
	/// From pitch 1, one step gives 1.1 or 0.9; no bound applies.
	/// </summary>
	public float pitchStep = 0.1f;

	//the music follows the ACC and DEC items
	public virtual void  speedup ()
	{
		audio.pitch += pitchStep;
	}

	public virtual void  slowdown ()
	{
		audio.pitch -= pitchStep;
	}
}
