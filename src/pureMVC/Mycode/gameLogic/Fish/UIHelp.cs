/*
 * The close handler destroys the window through Loading instead of calling Object.Destroy
 * directly.
 */
using UnityEngine;

namespace Game_Fish
{
    /// <summary>
    /// 捕鱼的帮助(鱼的倍率)窗口
    /// </summary>
    public class UIHelp : MonoBehaviour
    {
        public void OnBtnClosePress()
        {
            Loading.Instance.DestroyGameObject(gameObject);
        }
    }
}
