/*
 * Copies the slider value into MouseLook's static sensitivity when changeSens runs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MouseSensChange : MonoBehaviour
{
    public Slider sens;

    public void changeSens()
    {
        MouseLook.MouseSensetivity = sens.value;
    }
}
