/*
 * On space release, plays the object's AudioSource, starts the text and screen fades, waits three
 * seconds and loads the playing scene.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TutorialController : MonoBehaviour
{

    public UnityEngine.UI.Text startText;
    public UnityEngine.UI.Image screenFader;
    private AudioSource openSound;

    public virtual void Start()
    {
        this.openSound = gameObject.GetComponent<AudioSource>();
    }

    public virtual void Update()
    {
        if (Input.GetKeyUp("space"))
            StartCoroutine(Continue());
    }

    /// <summary>
    /// Follows the same fade-and-load order as the title screen's StartTutorial, with no music
    /// change.
    /// </summary>
    public virtual IEnumerator Continue()
    {
        this.openSound.Play();
        this.startText.GetComponent<Animator>().SetBool("isFading", true);
        this.screenFader.gameObject.GetComponent<Animator>().SetBool("isFadingOut", true);
        yield return new WaitForSeconds(3);
        Application.LoadLevel("playing");
    }

    public virtual void Main()
    {
    }
}
