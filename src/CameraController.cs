/*
 * Moves the camera to the player's x only while a camera half-width still fits inside the ground
 * sprite, treating the ground as centred at x = 0; otherwise the camera stays where it last was.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {

    private Transform tranPlayer;

    public Sprite spriteGround;
    private float boundLeftX = 0f;
    private float boundRightX = 0f;
    private float widthCamera;

    // Use this for initialization
    void Start()
    {
        tranPlayer = GameObject.FindGameObjectWithTag("Player").transform;

        boundRightX = spriteGround.bounds.size.x / 2f;
        boundLeftX = -boundRightX;
        // Half the visible width, since orthographic size is half the height; the aspect ratio is
        // read once, at start.
        widthCamera = Camera.main.orthographicSize * Camera.main.aspect;
    }

    // Update is called once per frame
    void Update()
    {
        if (tranPlayer.position.x > boundLeftX + widthCamera)
        {
            if (tranPlayer.position.x < boundRightX -widthCamera)
                transform.position = new Vector3(tranPlayer.position.x, 0f, -10f);
        }
    }
}
