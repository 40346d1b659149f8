/// <summary>
/// Reports achievements through SocialUtility, one of each kind a stage.
/// </summary>
public class Achivement
{
	private static Achivement instance = new Achivement();

	public static Achivement Instance
	{
		get { return instance; }
	}

	public void StageClear(int stage)
	{
		SocialUtility.Instance.ReportAchievement("StageClear_" + stage);
	}

	public void NoDamage(int stage)
	{
		SocialUtility.Instance.ReportAchievement("NoDamage_" + stage);
	}

	public void GetAllItem(int stage)
	{
		SocialUtility.Instance.ReportAchievement("GetAllItem_" + stage);
	}
}
