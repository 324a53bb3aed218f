/*
 * Copies this widget's press state into GameUIManager_40000110.IsPressMouse on every press and
 * release.
 */
using UnityEngine;
using Game_40000110;
namespace Game_40000110
{
    public class UIPressMouse_40000110 : MonoBehaviour
    {

        // Use this for initialization
        void Start()
        {

        }

        void OnPress(bool isPress)
        {
            GameUIManager_40000110.Instance.IsPressMouse = isPress;
        }
    }
}
