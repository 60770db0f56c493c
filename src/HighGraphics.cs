/*
 * Applies the high quality preset when its button calls EnableHighSettings. It turns on bloom and
 * ambient occlusion in the main camera's post-processing profile, raises anisotropic filtering,
 * anti-aliasing and shadows, shows the birds object and marks the High label active. Start fetches
 * those profile effects, which must exist in the profile, and shows High as the active choice.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

public class HighGraphics : MonoBehaviour
{
    public PostProcessVolume _PostProcessing;
    public TextMeshProUGUI Low_active, High_active;
    public AudioSource Click;

    private Bloom bloom;
    private AmbientOcclusion ambience;

    public GameObject Birds;
  
    void Start()
    {
        _PostProcessing = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<PostProcessVolume>();
        _PostProcessing.profile.TryGetSettings(out bloom);
        _PostProcessing.profile.TryGetSettings(out ambience);

        Low_active.text = "";
        High_active.text = "ACTIVE";
    }

    public void EnableHighSettings()
    {
        bloom.active = true;
        ambience.active = true;

        QualitySettings.anisotropicFiltering = AnisotropicFiltering.ForceEnable;
        QualitySettings.antiAliasing = 8;
        QualitySettings.shadows = ShadowQuality.All;
        Birds.SetActive(true);
        Low_active.text = "";
        High_active.text = "ACTIVE";
        Click.Play();
    }

    void Update()
    {
    }
}
