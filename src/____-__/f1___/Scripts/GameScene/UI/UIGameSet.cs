using UnityEngine;

/// <summary>
/// 游戏中的设置窗口
/// </summary>
public class UIGameSet : MonoBehaviour
{
    public void OnClosePress()
    {
        Loading.Instance.DestroyGameObject(gameObject);
    }
}
