/*
 * Closing passes this window's GameObject to Loading to be destroyed.
 */
using UnityEngine;

/// <summary>
/// 大厅抽奖(转盘)窗口
/// </summary>
public class UIHallCJ : MonoBehaviour
{
    public void OnCJClose()
    {
        Loading.Instance.DestroyGameObject(gameObject);
    }
}
