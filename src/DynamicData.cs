/// <summary>
/// 存储游戏中动态存储的数据
/// </summary>
public class DynamicData:Singleton<DynamicData>
{
	/// <summary>
	/// Held in memory only; nothing here saves it, so it starts at 0 each run.
	/// </summary>
	public int nowScore;
}
