/*
 * Applies the low quality preset when EnableLowSettings is called. It turns off bloom and ambient
 * occlusion in the main camera's profile, disables anisotropic filtering, anti-aliasing and
 * shadows, hides the birds object and marks the Low label active.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

public class LowGraphics1 : MonoBehaviour
{
    public PostProcessVolume _PostProcessing;
      public TextMeshProUGUI Low_active,High_active;
    public AudioSource Click;

    private Bloom bloom;
    private AmbientOcclusion ambience;
    

    public GameObject Birds;

    void Start()
    {
        _PostProcessing = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<PostProcessVolume>();
        _PostProcessing.profile.TryGetSettings(out bloom);
        _PostProcessing.profile.TryGetSettings(out ambience);

        // Start marks High, not Low, as active; the labels only show Low after EnableLowSettings
        // runs.
        Low_active.text = "";
        High_active.text = "ACTIVE";
    }

    public void EnableLowSettings()
    {
        bloom.active = false;
        ambience.active = false;
         

        QualitySettings.anisotropicFiltering = AnisotropicFiltering.Disable;
        QualitySettings.antiAliasing = 0;
        QualitySettings.shadows = ShadowQuality.Disable;
        Birds.SetActive(false);
        Low_active.text = "ACTIVE";
        High_active.text = "";
        Click.Play();
    }

    void Update()
    {
    }
}
