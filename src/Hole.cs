using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 镂空遮罩：HoleImage 按祖先上有效的 Hole 计算模板深度
/// </summary>
public class Hole : Mask
{
}
