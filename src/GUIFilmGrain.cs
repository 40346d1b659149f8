using UnityEngine;

/// <summary>
/// The film grain over the stage select, drawn by the widget on its object.
/// </summary>
public class GUIFilmGrain : MonoBehaviour
{
	public void SetColor(Color color)
	{
		GetComponent<UIWidget>().color = color;
	}

	public void SetDepth(int depth)
	{
		GetComponent<UIWidget>().depth = depth;
	}
}
