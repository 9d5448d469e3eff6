using UnityEngine;
using UI = UnityEngine.UI;

// This will appear when the scene loads, instructions changing based on the player's input.
public class TutorialLevel : MonoBehaviour
{
    /// <summary>
    /// Static and true at startup, so only the first level played runs in tutorial mode until the
    /// shrine is reached.
    /// </summary>
    public static bool tutorial = true;
    public UI.Text uitext;
    public MainCharacterMovement mc;

    // Flag variable for what step we are on.
    private int step;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Get our first instruction loaded about moving the mains player.
        if(step == 0)
        {
            // Any slight axis movement counts here, unlike the truncated check used for animation.
            if(Input.GetAxis("Horizontal") != 0 || Input.GetAxis("Vertical") != 0)
            {
                this.uitext.text = "Great! Now press X to sing.";
                this.step += 1;
            }
        }        

        // Get our second instruction loaded about keeping the target close.
        if(step == 1)
        {
            // Steps run in order within one frame, so moving and pressing X together advances two
            // steps at once.
            if (Input.GetKey("x"))
            {
                this.uitext.text = "Listen carefully and try to follow the correct notes. Make sure to watch out for the fox!";
                this.step += 1;
            }
        }

        // This is checked every frame after the catch, so step keeps growing while the text stays
        // the same.
        if(mc.bird_caught){
            this.uitext.text = "Quickly! Return to the shrine.";
            this.step += 1;
        }
    }
}
