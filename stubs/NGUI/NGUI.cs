// Stand-in for the NGUI widgets that the game uses: a sprite and a label. Nothing is drawn.
using UnityEngine;

public class UI2DSprite : MonoBehaviour
{
	public Sprite sprite2D;
	public Color color = Color.white;
}

public class UILabel : MonoBehaviour
{
	public string text;
}
