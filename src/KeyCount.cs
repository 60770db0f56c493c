/*
 * Holds the player's key count as one static value shared by all scripts; Chest spends one key per
 * opening.
 */
using TMPro;
using UnityEngine;

public class KeyCount : MonoBehaviour
{
  public static int currentKeyCount;
}
