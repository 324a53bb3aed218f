using UnityEngine;

namespace Game_Fish
{
    /// <summary>
    /// 游戏里的聊天面板（捕鱼游戏只判断它是否存在）
    /// </summary>
    public class UIChat : MonoBehaviour
    {
    }
}
