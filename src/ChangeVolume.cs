/*
 * Copies the slider value into the theme AudioSource volume when setVolume is called.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ChangeVolume : MonoBehaviour
{
    public AudioSource MainTheme;
    public Slider volumeSlider;

    public void setVolume()
    {
        MainTheme.volume = volumeSlider.value;
    }
}
