/*
 * Turns this object one degree about its local Z axis each physics step.
 */
using UnityEngine;

public class RotateAlternative : MonoBehaviour
{
    private void FixedUpdate()
    {
        gameObject.transform.Rotate(0, 0, 1);
    }
}
