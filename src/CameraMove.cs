/*
 * Turns this object from mouse movement each frame: horizontal motion yaws it and vertical motion
 * pitches it, both scaled by sensitivity.
 */
using UnityEngine;

public class CameraMove : MonoBehaviour
{
    public float sensitivity = 1f;

    void Update()
    {
        float mouseX = Input.GetAxis("Mouse X");
        float mouseY = Input.GetAxis("Mouse Y");

        RotateCamera(mouseX, mouseY);
    }

    void RotateCamera(float mouseX, float mouseY)
    {
        transform.Rotate(Vector3.up * mouseX * sensitivity);
        transform.Rotate(Vector3.left * mouseY * sensitivity);
        
        // Turning about local axes one after the other can build up roll, so the z angle is reset
        // to zero after each turn.
        Vector3 currentRotation = transform.eulerAngles;
        currentRotation.z = 0f; 
        transform.eulerAngles = currentRotation;
    }
}
