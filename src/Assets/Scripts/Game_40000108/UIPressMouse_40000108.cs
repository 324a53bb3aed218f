/*
 * Mirrors this widget's press state into GameUIManager_40000108.IsPressMouse: true while held,
 * false on release.
 */
using UnityEngine;
namespace Game_40000108
{
    public class UIPressMouse_40000108 : MonoBehaviour
    {
        void Start()
        {

        }
        /// <summary>
        /// 鼠标按下开始射击
        /// </summary>
        void OnPress(bool isPress)
        {
            GameUIManager_40000108.Instance.IsPressMouse = isPress;
        }
    }
}
