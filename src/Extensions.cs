/*
 * Declares an empty MonoBehaviour component with no fields or methods.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Extensions : MonoBehaviour
{
}
