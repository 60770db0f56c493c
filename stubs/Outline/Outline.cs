// Stand-in for the Quick Outline asset's renderer effect: only its width, which the scripts set.
using UnityEngine;

public class Outline : MonoBehaviour
{
    public float OutlineWidth { get; set; }
}
