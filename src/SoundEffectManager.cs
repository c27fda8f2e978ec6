using UnityEngine;

[System.Serializable]
public class SoundEffectManager : MonoBehaviour
{

    public AudioClip audioACC;
    public AudioClip audioDEC;
    public AudioClip audioBigger;
    public AudioClip audioSmaller;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void PlayEffect(string tagName)
    {
        var effectName = tagName;
        if (effectName == "ACC")
        {
        }
    }

    public virtual void Main()
    {
    }
}
