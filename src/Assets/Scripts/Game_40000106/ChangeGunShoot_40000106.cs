/*
 * Clicking one of the two gun-change buttons calls the UI manager's ChangGunCode, passing true for
 * leftbutton and false for lightbutton. A click only takes effect when the parent player group
 * belongs to the local player and no chat panel is open.
 */
using UnityEngine;
using Game_Common;

namespace Game_40000106
{
    public class ChangeGunShoot_40000106 : MonoBehaviour
    {
        public enum ButtonStyle
        { 
            leftbutton,
            lightbutton
        }
        UIPlayerGroup_40000106 MyUIPlayerGroup;
        public ButtonStyle button_type; 

        void OnClick()
        {
            //检测点击的按钮是否位于自己的枪炮上，检测聊天界面是否开启
            if (!MyUIPlayerGroup)
            {
                // The group is looked up on the first click and then cached, so this component
                // must sit directly under the player group's object.
                MyUIPlayerGroup = transform.parent.GetComponent<UIPlayerGroup_40000106>();
            }
            if (MyUIPlayerGroup.IsMyGroup && GameUIManager_40000106.Instance.UI_Chat == null)
            {
                switch (button_type)
                {
                    case ButtonStyle.leftbutton:
                        GameUIManager_40000106.Instance.ChangGunCode(true);
                        break;
                    case ButtonStyle.lightbutton:
                        GameUIManager_40000106.Instance.ChangGunCode(false);
                        break;
                }
            }
        }
    }
}
