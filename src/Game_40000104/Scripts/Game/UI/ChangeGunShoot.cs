/*
 * An NGUI click handler that finds the player group on its parent on first click, and only for the
 * local player's group asks the UI manager to change the gun, passing true for the left button.
 */
using UnityEngine;

namespace Game_40000104
{
    /// <summary>
    /// 炮台两边的换炮按钮：点击降低或升高自己的炮的等级
    /// </summary>
    public class ChangeGunShoot : MonoBehaviour
    {
        public enum ButtonStyle
        {
            leftbutton,                 // 转换大炮左
            lightbutton,                // 转换大炮右
        }
        public ButtonStyle button_type;
        UIPlayerGroup_40000104 MyUIPlayerGroup;

        void OnClick()
        {
            if (MyUIPlayerGroup == null)
            {
                MyUIPlayerGroup = transform.parent.GetComponent<UIPlayerGroup_40000104>();
            }
            if (MyUIPlayerGroup.IsMyGroup)
            {
                GameUIManager_40000104.Instance.ChangGunCode(button_type == ButtonStyle.leftbutton);
            }
        }
    }
}
