/*
 * Copies the NGUI press state of this object into the UI manager's IsPressMouse flag, which is
 * true while the press is held.
 */
using UnityEngine;

namespace Game_40000102
{
    public class UIPressMouse_40000102 : MonoBehaviour
    {
        void Start()
        {
        }
        void OnPress(bool isPress)
        {
            GameUIManager_40000102.Instance.IsPressMouse = isPress;
        }
    }
}
