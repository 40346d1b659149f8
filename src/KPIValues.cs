/// <summary>
/// Play values for the analytics server. That server is not part of this project, so SendValues prints
/// what it would send.
/// </summary>
public static class KPIValues
{
	/// <summary>
	/// The stage cleared in this play, -1 for none.
	/// </summary>
	public static int ClearedStage = -1;

	public static void Reset()
	{
		ClearedStage = -1;
	}

	public static void SendValues()
	{
		ConsoleLogger.Log("[KPI] ClearedStage " + ClearedStage);
	}
}
