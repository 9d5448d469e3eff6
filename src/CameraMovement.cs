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
        // Where the camera should be: over the main character, keeping its own depth.
        Vector3 target = new Vector3(this.mainCharacter.position.x, this.mainCharacter.position.y, this.mainCamera.position.z);

        // Close part of the gap each frame, and rest once within our error.
        if (Vector3.Distance(this.mainCamera.position, target) > this.error)
            this.mainCamera.position = Vector3.Lerp(this.mainCamera.position, target, this.speed * Time.deltaTime);
    }
}
