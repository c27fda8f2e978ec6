/*
 * Maps a tag string to one of four assigned clips and plays it on the object's AudioSource;
 * unknown tags change nothing.
 */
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

    /// <summary>
    /// Setting the clip and then calling Play restarts the source, so a clip still playing is cut
    /// off.
    /// </summary>
    public virtual void PlayEffect(string tagName)
    {
        if (tagName == "ACC")
        {
            audio.clip = audioACC;
        }
        else if (tagName == "DEC")
            audio.clip = audioDEC;
        else if (tagName == "ItemLonger")
            audio.clip = audioBigger;
        else if (tagName == "ItemShorter")
            audio.clip = audioSmaller;
        else
            return;
        audio.Play();
    }

    public virtual void Main()
    {
    }
}
