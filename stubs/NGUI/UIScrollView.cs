// Replaces NGUI's UIScrollView (stand-in): marks the object that UICenterOnChild moves; no dragging.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
}
