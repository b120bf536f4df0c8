/*
 * Locks the cursor and turns the view with the mouse: vertical movement pitches this object within
 * -50 to 40 degrees, and horizontal movement yaws the Player transform.
 */
using UnityEngine;

public class mouse_Look : MonoBehaviour
{
    public float mouseSensitivity = 100f;
    public Transform Player;
    /// <summary>
    /// Starting at 100, the pitch is clamped to 40 on the first Update.
    /// </summary>
    float xRotation = 100f;   
    void Start()
    {
        Cursor.lockState = CursorLockMode.Locked;
    }
    void Update()
    {
        float mouseX = Input.GetAxis("Mouse X") * mouseSensitivity * Time.deltaTime;
        float mouseY = Input.GetAxis("Mouse Y") * mouseSensitivity * Time.deltaTime;
        xRotation -= mouseY;
        xRotation = Mathf.Clamp(xRotation, -50f, 40f);
        transform.localRotation = Quaternion.Euler(xRotation, 0f, 0f);
        Player.Rotate(Vector3.up * mouseX);

    }
}
