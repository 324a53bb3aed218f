/*
 * Copies this object's press state into the UI manager's IsPressMouse flag: true on press, false
 * on release.
 */
using UnityEngine;
using Game_Common;

namespace Game_40000106
{
    public class UIPressMouse_40000106 : MonoBehaviour
    {
        void Start()
        {

        }
        private void OnPress(bool isPress)
        {
            GameUIManager_40000106.Instance.IsPressMouse=isPress;
        }
    }
}
