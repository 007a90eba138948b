/// <summary>
/// Holds one level's configuration assets as public fields on a singleton: the road's words, boxes,
/// stars, speed-up, jump mode, goal info and the value added per boost level.
/// </summary>
public class ConfigManager : MonoSingleton<ConfigManager>
{
    /// 本关赛道产生的单词配置
    public RoadNameConfig roadNameConfig;

    /// 本关赛道宝箱配置
    public BoxInfoConfig boxInfoConfig;
    //赛道星星配置
    public StarsInfoConfig starsInfoConfig;
    //加速配置
    public IncreaseSpeedConfig increaseSpeedConfig;
    //跳跃模式配置
    public JumpConfig jumpConfig;
    //凭条配置
    public GoalInfoConfig goalInfoConfig;
    //助力每1点等级增加值
    public PointLvConfig pointLvConfig;
}
