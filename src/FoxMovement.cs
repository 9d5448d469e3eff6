using System.IO.IsolatedStorage;
using UnityEngine;

/// <summary>
/// Bounces around the level and, on each song, turns toward the traveller's position at that moment
/// and plays its mimic sound.
/// </summary>
public class FoxMovement : MonoBehaviour
{
    private float speed = 10;
    private float xdirection = 1;
    private float ydirection = 1;
    private  Rigidbody2D foxbod;
    private BoxCollider2D foxcollider;
    private bool heardActionsComplete = true;
    public EventHandler eventHandler;
    private AudioSource mimic_sound;
    private SpriteRenderer foxsprite;
    private Animator animator;
    public MainCharacterMovement main_character;
    private bool moving;

    void Start()
    {
        // In the tutorial the fox starts still and only moves after the first song gives it a
        // direction.
        if (TutorialLevel.tutorial) { xdirection = 0; ydirection = 0; }
        foxbod = GetComponent<Rigidbody2D>();        
        foxcollider = GetComponent<BoxCollider2D>();
        this.mimic_sound = this.GetComponent<AudioSource>();
        this.foxsprite = this.GetComponent<SpriteRenderer>();
        this.animator = this.GetComponent<Animator>();
    }

    void doMovement(){
        // Rigidbody velocity is where it should move to at the current frame it is called.
        foxbod.velocity = new Vector2(this.speed * this.xdirection, this.speed * this.ydirection);
    }

    public bool getHeardActionsComplete()
    {
        return this.heardActionsComplete;
    }

    public void setHeardActionsComplete(bool truth_value)
    {
        this.heardActionsComplete = truth_value;
    }


    void OnCollisionEnter2D(Collision2D collision) 
    {
        // Bounds reverse both axes and skip the push-away checks below.
        if (collision.gameObject.tag == "level_bounds"){
            this.xdirection *= -1;
            this.ydirection *= -1;
            return;
        }

        // The box collider is not 100 per, the gaps between it and the fox itself should be acounted for.
        if (collision.gameObject.transform.position.x > this.foxbod.position.x && this.xdirection > 0) this.xdirection *= -1;
        if (collision.gameObject.transform.position.x < this.foxbod.position.x && this.xdirection < 0) this.xdirection *= -1;
        if (collision.gameObject.transform.position.y > this.foxbod.position.y && this.ydirection > 0) this.ydirection *= -1;
        if (collision.gameObject.transform.position.y < this.foxbod.position.y && this.ydirection < 0) this.ydirection *= -1;
    }

    void heardMainCharacter()
    {
        this.updatePath();
        this.mimic();
    }

    // Does an update on the coordinates of the foxbod.
    void updatePath()
    { 
        // Gets the difference in the x and y position of the the fox and the player.
        float xdif = this.main_character.getMCBody().position.x - this.foxbod.position.x;
        // The target is sampled once per song, not tracked, so the fox heads to where the singer
        // stood.
        float ydif = this.main_character.getMCBody().position.y - this.foxbod.position.y;

        // The vector of traveling from the foxes current position to the sound source.
        Vector2 dif = new Vector2(xdif, ydif);

        // The magnitude, used to normalize the dif vector.
        float magnitude = dif.magnitude;

        // x direction and y direction are the new direction 
        xdirection = xdif / magnitude;
        // Normalised, so speed stays 10: a gap of (3, 4) gives directions (0.6, 0.8). If the fox
        // sits exactly on the traveller the magnitude is 0 and both become NaN.
        ydirection = ydif / magnitude;
        
    }

    void mimic(){
        // Play the mimic audio.
        this.mimic_sound.Play();
    }

    
    void FixedUpdate()
    {
        // Runs in FixedUpdate, while the bird listens in Update; the shared flag lets both react
        // once regardless of frame timing.
        if (this.eventHandler.isJustSung() && !this.heardActionsComplete){
            this.heardMainCharacter();
            this.heardActionsComplete = true;
        }

        if(this.xdirection < 0)
        {
            this.foxsprite.flipX = false;
        }

        if(this.xdirection > 0)
        {
            this.foxsprite.flipX = true;
        }

        // Once set to true, moving is never set back to false.
        if(this.xdirection != 0 || this.ydirection != 0)
        {
            this.moving = true;
        }
        
        animator.SetBool("moving", moving);

        doMovement();
    }
}
