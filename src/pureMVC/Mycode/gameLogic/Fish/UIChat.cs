using UnityEngine;

namespace Game_Fish
{
    /// <summary>
    /// 游戏里的聊天窗口：游戏只看它是否已打开
    /// </summary>
    public class UIChat : MonoBehaviour
    {
    }
}
