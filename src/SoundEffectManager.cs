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
            audio.clip = audioACC;
        }
        else if (effectName == "DEC")
            audio.clip = audioDEC;
        else if (effectName == "ItemLonger")
            audio.clip = audioBigger;
        else if (effectName == "ItemShorter")
            audio.clip = audioSmaller;
        else
            return;
        audio.Play();
    }

    public virtual void Main()
    {
    }
}
