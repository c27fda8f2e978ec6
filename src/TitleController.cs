/*
 * Runs the title screen's key handling: space plays a sound, fades the screen and loads the
 * tutorial scene, c does the same toward the credits scene, and escape quits. Each scene switch
 * waits inside a coroutine so the fade can run first.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
[RequireComponent(typeof(AudioSource))]
public class TitleController : MonoBehaviour
{

    public GameObject bgm;
    private AudioSource openSound;
    public AudioSource creditsSound;
    public UnityEngine.UI.Text startText;
    public UnityEngine.UI.Image screenFader;

    public virtual void Start()
    {
        // StartTutorial plays this source, so Start must have run before space is handled.
        this.openSound = gameObject.GetComponent<AudioSource>();
    }

    public virtual void Update()
    {
        if (Input.GetKeyUp("space"))
            StartCoroutine(StartTutorial());
        if (Input.GetKeyUp("c"))
            StartCoroutine(Credits());
        if (Input.GetKeyUp("escape"))
            Application.Quit();
    }

    public virtual IEnumerator StartTutorial()
    {
        this.openSound.Play();
        // Mathf.Lerp clamps t to 1, so this sets the music volume to 0 at once.
        this.bgm.GetComponent<AudioSource>().volume = Mathf.Lerp(1, 0, 3);
        this.startText.GetComponent<Animator>().SetBool("isFading", true);
        this.screenFader.gameObject.GetComponent<Animator>().SetBool("isFadingOut", true);
        // The three-second wait lets the fade animations play before the scene loads.
        yield return new WaitForSeconds(3);
        Application.LoadLevel("tutorial");
    }

    public virtual IEnumerator Credits()
    {
        this.creditsSound.Play();
        this.bgm.GetComponent<AudioSource>().volume = Mathf.Lerp(1, 0, 2);
        this.screenFader.gameObject.GetComponent<Animator>().SetBool("isFadingOut", true);
        yield return new WaitForSeconds(2);
        Application.LoadLevel("credits");
    }

    public virtual void Main()
    {
    }
}
