using UnityEngine;


/// <summary>
/// Chooses the looping track from the current level: level 3 uses one, 4 uses two, 5 and above use
/// final, and lower levels play nothing.
/// </summary>
public class TitleMusicHandler : MonoBehaviour
{
    public AudioSource one;
    public AudioSource two;
    public AudioSource final;
    void Start()
    {
        // This will get the level we are on in the game.
        if(ButtonScript.getLevel() == 3){
            this.one.loop = true;
            this.one.Play();
        }
        if(ButtonScript.getLevel() == 4){
            this.two.loop = true;
            this.two.Play();
        }
        if(ButtonScript.getLevel() >= 5){
            this.final.loop = true;
            this.final.Play();
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
