/*
 * Copies NGUI press state on this widget into GameUIManager_40000100.IsPressMouse: true on press,
 * false on release.
 */
using UnityEngine;

namespace Game_40000100
{
    public class UIPressMouse_40000100 : MonoBehaviour
    {
        void Start()
        {

        }
        void OnPress(bool isPress)
        {
            GameUIManager_40000100.Instance.IsPressMouse = isPress;
        }


    }
}
