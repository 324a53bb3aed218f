/*
 * Closes the help window by asking Loading to destroy its own game object.
 */
using UnityEngine;

/// <summary>
/// 游戏中的帮助窗口
/// </summary>
public class UIGameHelp : MonoBehaviour
{
    public void OnBtnCancelPress()
    {
        Loading.Instance.DestroyGameObject(gameObject);
    }
}
