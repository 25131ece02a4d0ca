/*
 * Rotates this object about z with the mouse wheel, clamped to 180–359 degrees.
 */
using UnityEngine;

public class SunController : MonoBehaviour
{
    private void Update()
    {
        transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, Mathf.Clamp(transform.eulerAngles.z + Input.mouseScrollDelta.y, 180, 359));
    }
}
