/*
  * This script is used to control the camera in the scene
  * It allows the user to rotate the camera with the mouse and move it with the keyboard
  */

using UnityEngine;

public class CameraController : MonoBehaviour
{
    /*
    * This variable is used to control the sensitivity of the mouse when rotating the camera
    */
    public float sensitivity = 10f;
    /*
    * This variable is used to set the maximum angle the camera can rotate on the y-axis
    */
    public float maxYAngle = 80f;
    /*
    * This variable is used to set the movement speed of the camera
    */
    public float movingSpeed = 100f;
    
    /*
    * Variable used to store the current rotation of the camera
    */
    private Vector2 currentRotation;

    private void Update()
    {
        currentRotation.x += Input.GetAxis("Mouse X") * sensitivity;
        currentRotation.y -= Input.GetAxis("Mouse Y") * sensitivity;
        // Repeat keeps yaw in [0, 360) so it never grows without bound, e.g. 370 becomes 10.
        currentRotation.x = Mathf.Repeat(currentRotation.x, 360);
        currentRotation.y = Mathf.Clamp(currentRotation.y, -maxYAngle, maxYAngle);
        // This turns Camera.main, but the movement below follows this object's own forward vector.
        Camera.main.transform.rotation = Quaternion.Euler(currentRotation.y, currentRotation.x, 0);

        float moveYInput = 0f;
        if(Input.GetKey(KeyCode.Space))
        {
            moveYInput = 1f;
        }
        else if(Input.GetKey(KeyCode.LeftShift))
        {
            moveYInput = -1f;
        }
        // Actual speed is 10 * movingSpeed units per second, so 1000 with the default. Space wins
        // when both keys are held.
        transform.position += new Vector3(0, Time.deltaTime * 10 * movingSpeed * moveYInput, 0);


        if(Input.GetKey(KeyCode.W))
        {
            // Forward is flattened to XZ without normalizing, so pitching down slows travel. At 60
            // degrees of pitch it moves at half speed.
            transform.position += new Vector3(transform.forward.x, 0, transform.forward.z) * Time.deltaTime * 10 * movingSpeed;
        }
        else if(Input.GetKey(KeyCode.S))
        {
            transform.position -= new Vector3(transform.forward.x, 0, transform.forward.z) * Time.deltaTime * 10 * movingSpeed;
        }
    }
    /*
    * This method is called before the first frame update
    * It is used to lock the cursor to the center of the screen
    */
    private void Start()
    {
        Cursor.lockState = CursorLockMode.Locked;
    }
}
