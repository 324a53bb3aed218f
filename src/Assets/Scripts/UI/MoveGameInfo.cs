/*
 * Clone copies all three fields, which are all value types, so the copy shares nothing with the
 * original.
 */
using System;
using UnityEngine;

/// <summary>
/// 游戏列表中一个位置的坐标、缩放和深度(UIGame 的移动目标)
/// </summary>
public class MoveGameInfo : ICloneable
{
    public Vector3 Position;
    public Vector3 Scale;
    public int Depth;

    public object Clone()
    {
        return MemberwiseClone();
    }
}
