/*
 * Turns this object one degree about its local Y axis each physics step.
 */
using UnityEngine;

public class Rotate : MonoBehaviour
{
    private void FixedUpdate()
    {
        gameObject.transform.Rotate(0, 1, 0);
    }
}
