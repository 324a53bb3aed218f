/*
 * ShowInfo only stores the given config and user data in public fields; nothing in this class
 * displays them.
 */
using UnityEngine;

/// <summary>
/// 游戏中的跑点(在线送币)窗口：显示送币的条件和玩家已得到的
/// </summary>
public class UIPaoDian : MonoBehaviour
{
    public MSG_PaoDian_Config Config;
    public MSG_PaoDian_UserData UserData;

    public void ShowInfo(MSG_PaoDian_Config config, MSG_PaoDian_UserData userData)
    {
        Config = config;
        UserData = userData;
    }
}
