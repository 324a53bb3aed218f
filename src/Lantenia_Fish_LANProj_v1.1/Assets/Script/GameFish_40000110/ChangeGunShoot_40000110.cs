/*
 * On click, asks GameUIManager_40000110 to change the gun through ChangGunCode, passing true for
 * leftbutton and false for lightbutton. Clicks do nothing unless the owning seat is the local
 * player's and UI_Chat is null.
 */
using Game_40000110;
using UnityEngine;

namespace Game_40000110
{
    public class ChangeGunShoot_40000110 : MonoBehaviour
    {

        /// <summary>
        /// Seat this button belongs to; only its IsMyGroup flag is read, to ignore clicks on other
        /// players' seats.
        /// </summary>
        public UIPlayerGroup_40000110 MyUIPlayerGroup;
        public enum ButtonStyle
        {
            leftbutton,
            lightbutton,
        }
        public ButtonStyle button_type;

        void OnClick()
        {
            if (MyUIPlayerGroup.IsMyGroup)
            {

                if (GameUIManager_40000110.Instance.UI_Chat == null)
                {
                    switch (button_type)
                    {
                        case ButtonStyle.leftbutton:
                            GameUIManager_40000110.Instance.ChangGunCode(true);
                            break;
                        case ButtonStyle.lightbutton:
                            GameUIManager_40000110.Instance.ChangGunCode(false);
                            break;
                    }
                }

            }
        }



    }
}
