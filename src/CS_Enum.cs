using UnityEngine;

public enum EFirstOrder//一级指令
{
    none,//无
    add,//增加
    kill,//被撞死
    invincible,//无敌
    cooldown,//冷却
    AI,//机器人
    MatchBattle,//匹配竞技
    BulletTest,//子弹试验
    UAVTest,//飞机试验
    action,//行动
    audio,//音频
    simKey,//模拟键盘
    /// <summary>
    /// test is pinned at 99, so entries added above it never change its value.
    /// </summary>
    test = 99,//测试
}

public enum ESecondOrder//二级指令
{
    none,//无
    self,//自己
    team,//队友
    enemy,//敌人
    all,//全部
    item,//道具
}

public enum EGameVersions//游戏版本
{
    Foreign,//国外
    Chinese,//国内
    Apple,//苹果
}

public enum EEventID
{
    EID_GameOverMulti,//游戏结束多人
    EID_OfflineMulti,//掉线多人

    /// <summary>
    /// Widget_LocalizationText listens for this event and casts its payload to
    /// EventParam&lt;ELanguage&gt;.
    /// </summary>
    EID_ChangeLanguage,//修改语言
}

public enum EGameState
{
    None,               //空
    OfflineEarnings,    //离线收入
    WaterUp,            //水上
    WaterDown,          //水下
    Settlement,         //结算
    Advert,             //广告
    Exit,               //退出
}

public enum EFishingState
{
    None,                   //空
    Water,                  //水面上
    CastFishRope,           //抛竿
    FishhookFalling_Water,  //鱼钩掉落水中
    FishhookFalling,        //鱼钩掉落水下
    Fishing,                //钓鱼中
    FishhookRising,         //鱼钩上升
    Settlement              //结算页面
}

public enum EFishState
{
    Live,   //存活
    Hooked, //被钩上
    Settlement, //结算
}

public enum EFishType
{
    Normal, //普通鱼
    Golden, //金鱼
    Bad,    //垃圾
    Box,    //宝箱
}


public enum EBombState
{
    Hide,   //隐藏
    Fly,    //飞行
    Bomb,   //爆炸
}

public enum EButtonState
{
    Normal, //普通
    Gray,   //灰色
    AD,     //广告状态
}

public enum EAudioType
{
    None,
    BGM,
    Click,
    Bomb,
    Bite,
    Victory,
    Failure,
    CatchFish,          // 收杆音效
}

public enum EFishForward
{
    /// <summary>
    /// None is -1 so it never clashes with the real directions 0 and 1.
    /// </summary>
    None = -1,
    Right = 0,
    Left = 1,
}

public enum ELanguage
{
    /// <summary>
    /// ChangeLanguage only acts on these two values.
    /// </summary>
    CN,     //中文
    EN,     //英文
}
