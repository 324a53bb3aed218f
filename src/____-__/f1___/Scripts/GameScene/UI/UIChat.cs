using UnityEngine;

/// <summary>
/// 游戏中的聊天窗口：打开时(不为 null)空格键是在输入文字，不用来射击
/// </summary>
public class UIChat : MonoBehaviour
{
}
