using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.IO.IsolatedStorage;


/// <summary>
/// Reads input, moves the traveller, sings on X, and handles catching the bird, delivering it to
/// the shrine, and being caught by the fox.
/// </summary>
public class MainCharacterMovement : MonoBehaviour
{
    public EventHandler eventHandler;
    public Rigidbody2D main_character_body;
    public SpriteRenderer standard_mcsprite;
    public Sprite bird_caught_sprite;
        
    public AudioSource song;
    public AudioSource footfalls;
    private Animator animator;
    
    public bool bird_caught;
    private const int speed = 7;

    private float horizontal_direction;
    private float vertical_direction;

    // Start is called before the first frame update
    // Get our components that will allow us to move.
    void Start()
    {
        main_character_body = GetComponent<Rigidbody2D>();
        standard_mcsprite = GetComponent<SpriteRenderer>();
        animator = GetComponent<Animator>();
    }

    void sing(){
        
        this.song.Play();
        eventHandler.songSung();
    }

    public void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.gameObject.tag == "bird")
        {
            // Stays true for the rest of the scene; nothing clears it.
            this.bird_caught = true;
            this.standard_mcsprite.sprite = bird_caught_sprite;
        }

        if(collision.gameObject.tag == "shrine" && this.bird_caught)
        {
            // The tutorial flag is static, so clearing it here keeps later levels from freezing
            // the fox at start.
            if (TutorialLevel.tutorial) TutorialLevel.tutorial = false;
            // Level counter should increase here.
            ButtonScript.increaseLevel();
            // This is the final level go to credits.
            if (ButtonScript.getLevel() == 5) SceneManager.LoadScene("Complete Screen"); 
            else SceneManager.LoadScene("Win Screen");
        }

        if(collision.gameObject.tag == "boss")
        {
            SceneManager.LoadScene("Lose Screen");
        }

    }

    public Rigidbody2D getMCBody()
    {
        return this.main_character_body;
    }

    // Update is called once per frame
    public void Update()
    {
        // I have found assigning like this to be more streamline.
        // This variable will control which direction we move in on the x.
        this.horizontal_direction = Input.GetAxis("Horizontal");
        this.vertical_direction = Input.GetAxis("Vertical");
        // Casting truncates the analog axis, so values below 1 in magnitude count as 0 and only
        // full input sets the animation direction.
        this.animator.SetInteger("direction", Mathf.Abs((int) this.horizontal_direction) + Mathf.Abs((int) this.vertical_direction));  

        if(Mathf.Abs((int) this.horizontal_direction) + Mathf.Abs((int) this.vertical_direction) != 0 && !this.footfalls.isPlaying){
            this.footfalls.loop = true;
            this.footfalls.Play();
        }
        if(Mathf.Abs((int) this.horizontal_direction) + Mathf.Abs((int) this.vertical_direction) == 0){
            this.footfalls.loop = false;
            this.footfalls.Stop();
        }
        

        if(Input.GetKeyDown("x"))
        {
            this.sing();
        }

        // So moving right is positive and changes it to the regular image needed.
        if(this.horizontal_direction > 0 && !this.standard_mcsprite.flipX) this.standard_mcsprite.flipX = true;
        // Opposite
        if(this.horizontal_direction < 0 && this.standard_mcsprite.flipX) this.standard_mcsprite.flipX = false;

        // This version uses default vector movement.
        this.main_character_body.velocity = new Vector2(this.horizontal_direction * MainCharacterMovement.speed, this.vertical_direction * MainCharacterMovement.speed);

        // Forces upright every frame so collisions cannot spin the sprite.
        this.main_character_body.rotation = 0;
    }
}
