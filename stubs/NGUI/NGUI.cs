// Stand-in for NGUI's widgets, not NGUI's code: written from the game scripts' calls. A widget has an
// alpha and a label a text; nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public float alpha { get; set; } = 1f;
}

public class UILabel : UIWidget
{
	public string text { get; set; }
}
