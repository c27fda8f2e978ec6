/*
 * Changes the attached object's local z scale in 0.5 steps, bounded by 1.5 and 4.
 */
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

    /// <summary>
    /// The check runs before the step, so z may pass maxLength once: 3.8 becomes 4.3.
    /// </summary>
    public virtual void longer()
    {
        if (this.transform.localScale.z < this.maxLength)
        {
            Vector3 scale = this.transform.localScale;
            scale.z += this.longerStep;
            this.transform.localScale = scale;
        }
    }

    /// <summary>
    /// Likewise z may drop below minLength once: 1.7 becomes 1.2.
    /// </summary>
    public virtual void shorter()
    {
        if (this.transform.localScale.z > this.minLength)
        {
            Vector3 scale = this.transform.localScale;
            scale.z -= this.longerStep;
            this.transform.localScale = scale;
        }
    }

    public virtual void Main()
    {
    }
}
