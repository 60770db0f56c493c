/*
 * Supplies IMGUI styles for headers, labels and small buttons, built from the active GUI skin.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public static class Styling
{
    public static GUIStyle StandardHeaderStyle 
    { 
        // Each getter returns a new copy of the current skin's style, so changing one result
        // leaves the skin and later results unchanged.
        get { return new GUIStyle(GUI.skin.label){fontSize = 16, fontStyle = FontStyle.Bold}; }
    }
    
    public static GUIStyle LabelHeaderStyle
    {
        get { return new GUIStyle(GUI.skin.label){fontSize = 14, fontStyle = FontStyle.Bold, normal = { textColor = Color.white } }; }
    }
    public static GUIStyle LabelTextStyle
    {
        get { return new GUIStyle(GUI.skin.label) { fontSize = 12, normal = { textColor = Color.white } }; }
    }

    public static GUIStyle miniButtonStyle
    {
        get { return new GUIStyle(GUI.skin.button){fixedWidth=110, fixedHeight=30}; }
    }
} 
