using UnityEngine;

[System.Serializable]
public class PlayerProperty : MonoBehaviour
{

    private float longerStep;
    private float maxLength;
    private float minLength;

    public PlayerProperty()
    {
        this.longerStep = 0.5F;
        this.maxLength = 4f;
        this.minLength = 1.5f;
    }

    public virtual void longer()
    {
        if (this.transform.localScale.z < this.maxLength)
        {
            var currentScaleAdded = ((this.transform.localScale.z) + (this.longerStep));
            Vector3 v3 = this.transform.localScale;
            Vector3 scale = v3;
            scale.z = currentScaleAdded;
            Vector3 newScale = scale;
            this.transform.localScale = newScale;
        }
    }

    public virtual void shorter()
    {
        if (this.transform.localScale.z > this.minLength)
        {
            var currentScaleSubtracted = ((this.transform.localScale.z) - (this.longerStep));
            Vector3 v3 = this.transform.localScale;
            Vector3 scale = v3;
			scale.z = currentScaleSubtracted;
            Vector3 nextScale = scale;
            this.transform.localScale = nextScale;
        }
    }

    public virtual void Main()
    {
    }
}
