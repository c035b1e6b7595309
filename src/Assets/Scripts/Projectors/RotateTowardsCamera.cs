/*
 * Turns the object toward the main camera each time it renders, even in the editor, while holding
 * a fixed 20-degree tilt on X.
 */
using UnityEngine;

[ExecuteInEditMode]
public class RotateTowardsCamera : MonoBehaviour
{
    void Start()
    {
    }

    void OnWillRenderObject()
    {
        transform.LookAt(Camera.main.transform);
        transform.rotation = Quaternion.Euler(20, transform.rotation.eulerAngles.y, transform.rotation.eulerAngles.z);
    }
}
