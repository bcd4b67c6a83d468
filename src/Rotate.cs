/*
 * Spins this object by the rotation angles, in degrees, every frame.
 */
using UnityEngine;

public class Rotate : MonoBehaviour
{
    public Vector3 rotation;

    private void Update()
    {
        transform.Rotate(rotation);
    }
}
