/*
 * Mouse look for the owner's camera. Vertical input accumulates into a pitch clamped to ±90
 * degrees, horizontal input turns playerBody, and Start locks the cursor.
 */
using UnityEngine;
using Photon.Pun;

public class MouseLook : MonoBehaviourPun
{
    [Range(0f,1f)]
    public static float MouseSensetivity = 0.5f;
    public PhotonView cameraView;
    public GameObject cam;
    public Transform playerBody;

    private float xRotation;

    void Start()
    {
        Cursor.lockState=CursorLockMode.Locked;
    }

    // Update is called once per frame
    void Update()
    {
        if (cameraView.IsMine) {
            float MouseX= Input.GetAxis("Mouse X") * MouseSensetivity;
            float MouseY= Input.GetAxis("Mouse Y") * MouseSensetivity;
            // At sensitivity 0.5, a Mouse Y of 2 lowers xRotation by 1, tilting the view up by one
            // degree.
            xRotation -= MouseY; 
            xRotation= Mathf.Clamp(xRotation,-90f,90f);
            transform.localRotation =Quaternion.Euler(xRotation,0f,0f);
            playerBody.Rotate(Vector3.up*MouseX);
        }

        if(!cameraView.IsMine)
        {
            Destroy(cam);
        }
    }
}
