/**
 * Stand-in for NGUI's UILabel: the text that a label shows.
 */
using UnityEngine;

public class UILabel : MonoBehaviour {
    public string text = "";
}
