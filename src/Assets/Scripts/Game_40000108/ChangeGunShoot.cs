/*
 * Click handler for a player panel's cannon-switch buttons: it acts only on the local player's own
 * panel while no chat window is open, and calls ChangGunCode with true for the left button and
 * false for the other.
 */
using UnityEngine;

namespace Game_40000108{
public class ChangeGunShoot : MonoBehaviour {
    public enum ButtonStyle
    {
        leftbutton,                 // 转换大炮左
        lightbutton,                // 转换大炮右
    }
    public ButtonStyle button_type;
    UIPlayerGroup_40000108 MyUIPlayerGroup;

    void OnClick()
    {
        // Unity's overloaded null test on a component; the panel is looked up once on the parent
        // and then reused.
        if (MyUIPlayerGroup == false)
        {
            MyUIPlayerGroup = transform.parent.GetComponent<UIPlayerGroup_40000108>();
        }
        if (MyUIPlayerGroup.IsMyGroup && GameUIManager_40000108.Instance.UI_Chat == null)
        {
            switch (button_type)
            {
                case ButtonStyle.leftbutton:
                        GameUIManager_40000108.Instance.ChangGunCode(true);
                    break;
                case ButtonStyle.lightbutton:
                        GameUIManager_40000108.Instance.ChangGunCode(false);
                    break;
            }
        }
    }
}

}
