using UnityEngine;

/// <summary>
/// Shown after a game over: how far the stage got, as a percentage on its child "Percent", with its retry
/// and stage-select buttons.
/// </summary>
public class GUIProgressDisplay : MonoBehaviour
{
	private UILabel percent;

	public void Init()
	{
		this.percent = this.transform.FindChild("Percent").GetComponent<UILabel>();
	}

	public void Show()
	{
		this.percent.text = string.Format("{0}%", (int)(GimmickSpawn.Instance.Progress / GimmickSpawn.Instance.StageWidth * 100f));
		this.gameObject.SetActive(true);
	}
}
