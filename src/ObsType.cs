
//障碍物枚举
public enum ObsType {

    

    /// <summary>
    /// Numbered by position, so inserting or removing a member renumbers every later one, even
    /// near-duplicates such as Ball and Qiu.
    /// </summary>
    Box,//箱子
    Zhuzi,//柱子
    Shizijia,//十字架
    Jianci,//尖刺
    Chilun,//齿轮
    Lunzi,//轮子
    Bulge,//凸起
    Dachui,//大槌
    Chazi,//叉子
    Zhadan,//炸弹

    Ball,//球
    People,//人
    Money,//钱
    Car_1,//车
    Car_2,//车
    Tiaoban,//跳板
    Obs_1,//障碍物1
    Obs_2,//障碍物2
    Obs_3,//障碍物3

    Obs_4,//障碍物4
    Obs_5,//障碍物5
    Obs_6,//障碍物6
    Obs_7,//障碍物7
    Obs_8,//障碍物8
    Obs_9,//障碍物9
    
    Qiu,//球
    Coin,//金币
    Jindan,//金蛋
    Key,//钥匙
    Diamond,//钻石
    Cylinder,//圆柱体
    Hourglass,//沙漏
    Obs_10,//障碍物10
    
    Spike,//尖刺
    Cross,//叉叉
    Triangle,//三角形
    Pyramid,//棱锥
    Polyhedron,//多面体
    Plane,//平面
    
    Gantanhao, //感叹号
    Gun_1,//枪1
    Gun_2,//枪2
    Lipstick_1,//口红1
    Lipstick_2,//口红2
    Lipstick_3,//口红3


}
