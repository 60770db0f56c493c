/*
 * Each late frame, turns this object to share the rotation of the camera under the object tagged
 * Player, so its face stays turned toward that view.
 */
using Photon.Pun;
using UnityEngine;

public class BillboardScript : MonoBehaviour
{
    public static Transform CameraToFollow;

    public void Start()
    {    
        CameraToFollow = GameObject.FindGameObjectWithTag("Player").GetComponentInChildren<Camera>().transform;
    }

    public void LateUpdate()
    {
        transform.LookAt(transform.position + CameraToFollow.rotation * Vector3.forward,
            CameraToFollow.rotation * Vector3.up);
    }
}
