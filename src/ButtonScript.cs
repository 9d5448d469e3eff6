using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Attached to buttons to decide where each button leads to.
public class ButtonScript : MonoBehaviour
{
    private AudioSource buttonSound;
    /// <summary>
    /// Static so the level survives scene loads; it starts at 1 and is only ever increased.
    /// </summary>
    private static int level = 1;

    /// <summary>
    /// The delay lets the click sound play before the scene changes; "quit" is a reserved name that
    /// exits instead of loading a scene.
    /// </summary>
    IEnumerator Wait(float time, string name){
        yield return new WaitForSeconds(time);
        if (name == "quit") Application.Quit();
        else SceneManager.LoadScene(name);
    }

    // Increases the current level, used when winning to switch to next level.
    public static void increaseLevel(){
        ButtonScript.level++;
    }

    // Returns the current level, used to make a decision at certain times.
    public static int getLevel(){
        return ButtonScript.level;
    }

    public void PlayGame(){
        buttonSound.Play();
        // Scene names must follow the pattern "Level1", "Level2", and so on for the current level.
        StartCoroutine(Wait(0.4f, "Level" + ButtonScript.level));
    }

    public void ReturnToMainMeun(){
        buttonSound.Play();
        StartCoroutine(Wait(0.4f, "Main Menu"));
    }

    public void HowToPlay(){
        buttonSound.Play();
        StartCoroutine(Wait(0.4f, "How to Play"));
    }

    public void NextPage()
    {
        buttonSound.Play();
        StartCoroutine(Wait(0.4f, "How to Play 2"));
    }

    public void ExitGame(){
        buttonSound.Play();
        // Shut down the game when pressed.
        StartCoroutine(Wait(0.4f, "quit"));
    }

    void Start()
    {
        // Every button handler uses this sound, so each button object needs an AudioSource.
        buttonSound = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
    }
}
