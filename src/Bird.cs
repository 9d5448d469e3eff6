/*
 * Flies the bird in a straight diagonal line at constant speed, reversing on the level's bounds
 * and disappearing when it touches the main character. EventHandler.songSung clears
 * heardActionsComplete; the next Update then sees the shared sung flag, chirps once, and sets the
 * flag back so EventHandler can end the event.
 */
using UnityEngine;

public class Bird : MonoBehaviour
{
    /// <summary>
    /// Both directions start at 1, giving velocity (10, 10); a bounds hit flips both, giving (-10,
    /// -10), so the bird retraces its diagonal.
    /// </summary>
    private float xdirection = 1;
    private float ydirection = 1;
    private float speed = 10;
    private BoxCollider2D boxCollider2D;
    private Rigidbody2D rbody;
    public GameObject bird_object;
    private SpriteRenderer spriteRenderer;
    public AudioSource audioSource;
    public AudioSource flap;
    /// <summary>
    /// Starts true so the bird stays silent until the first song.
    /// </summary>
    private bool heardActionsComplete = true;
    public EventHandler eventHandler;

    void Start()
    {
        bird_object = this.gameObject;
        boxCollider2D =  this.GetComponent<BoxCollider2D>();
        rbody = this.GetComponent<Rigidbody2D>();
        spriteRenderer = this.GetComponent<SpriteRenderer>(); 
        this.flap.loop = true;
        this.flap.Play();        
    }

    void doMovement(){
        // Velocity is reassigned every frame, so collisions can change the path only through the
        // direction flips.
        rbody.velocity = new Vector2(this.xdirection * this.speed, this.ydirection * this.speed);
    }

    public bool getHeardActionsComplete()
    {
        return this.heardActionsComplete;
    }

    public void setHeardActionsComplete(bool truth_value)
    {
        this.heardActionsComplete = truth_value;
    }
    void sing(){
        audioSource.Play();
    }

    public void OnCollisionEnter2D(Collision2D collision)
    {
        
        if(collision.gameObject.tag == "level_bounds")
        {
            this.xdirection = this.xdirection * -1;    
            this.ydirection = this.ydirection * -1;            
        }

        if(collision.gameObject.tag == "main_character")
        {
            bird_object.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (eventHandler.isJustSung() && !this.heardActionsComplete)
        {
            sing();
            // Without this the bird would chirp every frame while justSung holds, and EventHandler
            // could never clear it.
            this.heardActionsComplete = true;
        }
        doMovement();
    }
}
