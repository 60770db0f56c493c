using Photon.Pun;
using UnityEngine;

/// <summary>
/// Turns fog and underwater audio on for the owning player while below the water plane.
/// </summary>
public class WaterEffect : MonoBehaviourPun
{
    public Transform planeTransform;
    public AudioSource waterAmbience;

    private void Awake()
    {
        // Needs an object tagged Water at Awake. If it is missing, GetComponent throws before the
        // null check in Update runs.
        planeTransform = GameObject.FindGameObjectWithTag("Water").GetComponent<Transform>();
        waterAmbience = GameObject.FindGameObjectWithTag("Underwater").GetComponent<AudioSource>();
    }

    private void LateUpdate()
    {
        // Searched again every frame, so the Underwater source may be swapped at runtime.
        waterAmbience = GameObject.FindGameObjectWithTag("Underwater").GetComponent<AudioSource>();
    }

    void Update()
    {
        // Check if the plane transform is assigned
        if (planeTransform == null)
        {
            Debug.LogError("Plane transform not assigned to LightningFogController!");
            return;
        }

        // RenderSettings are global, so only the owner's instance may change them. Otherwise
        // remote players would switch fog for everyone.
        if(photonView.IsMine)
        {
        // Audio follows the previous frame's fog state, because fog is updated below. The sound
        // starts one frame after the player goes under.
        if(RenderSettings.fog == true)
        {
            if (!waterAmbience.isPlaying)
            {
                waterAmbience.Play();
            }
        }else{
            waterAmbience.Stop();
        }
        if (transform.position.y < planeTransform.position.y)
        {
            // If the player's position is lower than the plane, enable fog
            RenderSettings.fog = true;
            RenderSettings.fogMode = FogMode.Exponential;
        }
        else
        {
            // If the player's position is above the plane, disable fog
            RenderSettings.fog = false;
        }
        }
    }
}
