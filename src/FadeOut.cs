/*
 * Once isFading is set, each Update moves the material's alpha a fadeSpeed × deltaTime share of
 * the way to zero.
 */
using UnityEngine;

[System.Serializable]
public class FadeOut : MonoBehaviour
{

	//set when the item is taken
	public bool isFading;
	public float fadeSpeed = 2f;

	public virtual void  Update ()
	{
		if (isFading) {
			Color color = renderer.material.color;
			color.a = Mathf.Lerp (color.a, 0, fadeSpeed * Time.deltaTime);
			renderer.material.color = color;
		}
	}
}
