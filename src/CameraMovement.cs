using UnityEngine;

// attached to the main camera.
public class CameraMovement : MonoBehaviour
{
    // Game object representing the main characters camera.
    public Transform mainCamera;
    // A reference to our main character.
    public Rigidbody2D mainCharacter;
    // Our incredible error defined by us.
    private double error = .0001;
    
    // How quickly the camera follows movement.
    private float speed;

    // Start is called before the first frame update
    void Start()
    {
        // Reference to the main camera.
        this.mainCamera = this.GetComponent<Transform>();

        // Set the default speed of the camera.
        this.speed = 2.0f;
    }

    // Update is called once per frame
    void Update()
    {
    }
}
