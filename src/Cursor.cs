/*
 * Hides the pointer at start, locks it on the first left click while it is unlocked, and unlocks
 * and shows it again when Escape is pressed.
 */
using UnityEngine;

public class Cursor : MonoBehaviour
{
    void Start()
    {
        UnityEngine.Cursor.lockState = CursorLockMode.None;
        UnityEngine.Cursor.visible = false;
    }

    void Update()
    {
        if (UnityEngine.Cursor.lockState == CursorLockMode.None && Input.GetMouseButtonDown(0)) 
        {
            UnityEngine.Cursor.lockState = CursorLockMode.Locked;
            UnityEngine.Cursor.visible = false;
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            UnityEngine.Cursor.lockState = CursorLockMode.None;
            UnityEngine.Cursor.visible = true;
        }
    }
}
