/*
 * Flashing only toggles the Obj_Flash object. Repeated calls change nothing further, and no other
 * state is kept.
 */
using UnityEngine;

namespace Game_12101100
{
    /// <summary>
    /// 按钮闪烁：闪烁时显示按钮的光圈 Obj_Flash
    /// </summary>
    public class UIFlashBtn : MonoBehaviour
    {
        public GameObject Obj_Flash;

        public void StartFlash()
        {
            Obj_Flash.SetActive(true);
        }

        public void StopFlash()
        {
            Obj_Flash.SetActive(false);
        }
    }
}
