/*
 * Right-click toggles the attached camera between the zoom and normal field of view, easing toward
 * the target each frame.
 */
using UnityEngine;

public class CameraZoom : MonoBehaviour
{

    private bool isZoomed = false;
    public int zoom = 25;
    public int normal = 60;
    public float smooth;
    private void Start()
    {
        smooth = 20;
    }

    public void Update()
    {

        if (Input.GetMouseButtonDown(1))
        {
            isZoomed = !isZoomed;
        }
        if (isZoomed == true)
        {
            // At 60 fps, deltaTime*smooth is about 0.33, so 60 moves to about 48.3 toward 25.
            gameObject.GetComponent<Camera>().fieldOfView = Mathf.Lerp(gameObject.GetComponent<Camera>().fieldOfView, zoom, Time.deltaTime * smooth);
        }

        else
        {
            gameObject.GetComponent<Camera>().fieldOfView = Mathf.Lerp(gameObject.GetComponent<Camera>().fieldOfView, normal, Time.deltaTime * smooth);
        }

    }
}
