using UnityEngine;

/// <summary>
/// 常用常量
/// </summary>
public class GL_ConstData
{
    /// <summary>
    /// 鱼钩默认下沉位置（米）
    /// </summary>
    public const float SurfacePosition = -10;

    /// <summary>
    /// 鱼钩从红区返回到蓝色区域位置
    /// </summary>
    public const float TakebackPosition = -12;

    /// <summary>
    /// 升级金鱼概率
    /// </summary>
    public const float UpgradeProb = 0.6f;

    /// <summary>
    /// 刷新宝箱道具概率
    /// </summary>
    public const float BoxRefreshProb = 0.6f;

    /// <summary>
    /// 宝箱存在时间（秒）
    /// </summary>
    public const int BoxLife = 300;

    #region 最新下载地址
    /// <summary>
    /// 最新下载地址
    /// </summary>
    private const string gameUrl = "https://play.google.com/store/apps/details?id=com.superfishing.master.boom.free.game";

    /// <summary>
    /// Returns the store listing address held in gameUrl.
    /// </summary>
    public static string GetGameURL()
    {
        return gameUrl;
    }
    #endregion

    #region 各个广告位的名称
    /// <summary>
    /// Launch广告位
    /// </summary>
    public const string AD_Launch = "Launch";

    /// <summary>
    /// Playing广告位
    /// </summary>
    public const string AD_Playing = "Playing";

    /// <summary>
    /// Banner广告位
    /// </summary>
    public const string AD_Banner = "Banner";

    /// <summary>
    /// Boom广告位
    /// </summary>
    public const string AD_Boom = "Boom";

    /// <summary>
    /// GameOverMulti广告位
    /// </summary>
    public const string AD_GameOverMulti = "GameOverMulti";

    /// <summary>
    /// OfflineMulti广告位
    /// </summary>
    public const string AD_OfflineMulti = "OfflineMulti";

    /// <summary>
    /// GoldenFish广告位
    /// </summary>
    public const string AD_GoldenFish = "GoldenFish";

    /// <summary>
    /// Upgrade广告位
    /// </summary>
    public const string AD_Upgrade = "Upgrade";

    /// <summary>
    /// Being const, these names are copied into every caller at compile time, so changing one means
    /// rebuilding all code that uses it.
    /// </summary>
    public const string AD_OpenChest = "OpenChest";
    #endregion

    /// <summary>
    /// All three components are 3.141516. The field is static but not readonly, so an assignment
    /// anywhere changes it for every reader. Each read still returns a copy, since Vector3 is a
    /// struct.
    /// </summary>
    public static Vector3 VectorError = new Vector3(3.141516f, 3.141516f, 3.141516f);
}
