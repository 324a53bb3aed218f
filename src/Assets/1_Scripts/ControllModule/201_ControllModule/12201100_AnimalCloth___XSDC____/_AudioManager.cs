/*
 * Stops all sound by calling StopPlayerList on the shared AudioController.
 */
namespace Game_12201100
{
    /// <summary>
    /// 音频管理：离开游戏时停掉所有的声音
    /// </summary>
    public class _AudioManager
    {
        public static void StopAllSound()
        {
            AudioController.GetInstance().StopPlayerList();
        }
    }
}
