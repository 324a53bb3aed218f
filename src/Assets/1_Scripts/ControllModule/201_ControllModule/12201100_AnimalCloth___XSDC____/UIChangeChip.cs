/*
 * Cycles the selected chip through the entries of GameMainMgr_12201100.ChipTypes. A left click
 * moves forward and a right click moves back, wrapping at both ends. The chosen index is saved in
 * PlayerPrefs under CURCHIP, restored by initNoteChip, and shown as a sprite and a label.
 * initNoteChip must run before any click or UpdateChipSprite call, because it fetches the sprite
 * and button components they use.
 */
using UnityEngine;

namespace Game_12201100
{
    /// <summary>
    /// 筹码按钮：左键下一个筹码，右键上一个(12201100)
    /// </summary>
    public class UIChangeChip : MonoBehaviour
    {
        public int DefieChipIndex = 0;

        private UISprite Sprite_Chip;
        private UIButton Button_Chip;

        //初始化
        public void initNoteChip()
        {
            Sprite_Chip = this.GetComponent<UISprite>();
            Button_Chip = this.GetComponent<UIButton>();

            if (PlayerPrefs.HasKey(GameMainMgr_12201100.Instance.CURCHIP))
            {
                int index = PlayerPrefs.GetInt(GameMainMgr_12201100.Instance.CURCHIP);
                // A negative stored index is clamped to 0. An index that is too large passes on
                // and is rejected by the range check in UpdateChipSprite.
                index = Mathf.Max(index, 0);
                UpdateChipSprite(index);
            }
            else
            {
                UpdateChipSprite(DefieChipIndex);
            }

            EventDelegate.Set(Button_Chip.onClick, OnButtonChipClick);
        }

        void OnButtonChipClick()
        {
            GameMainView_12201100.Instance.PlayEffect("switch");
            // The saved PlayerPrefs value serves as the current chip, so the last index written by
            // UpdateChipSprite is the starting point.
            int mindex = PlayerPrefs.GetInt(GameMainMgr_12201100.Instance.CURCHIP);

            if (Input.GetMouseButtonUp(0))
            {
                mindex++;
            }
            else if (Input.GetMouseButtonUp(1))
            {
                mindex--;
            }

            // Wraps around with 5 chip types: -1 becomes 4 and 5 becomes 0.
            mindex = mindex < 0 ? GameMainMgr_12201100.Instance.ChipTypes.Length - 1 : mindex;
            mindex = mindex > GameMainMgr_12201100.Instance.ChipTypes.Length - 1 ? 0 : mindex;
            UpdateChipSprite(mindex);
        }

        //更新图片
        public void UpdateChipSprite(int index)
        {
            // Saved before the range check, so an out-of-range index is still stored even though
            // the sprite and label stay unchanged.
            PlayerPrefs.SetInt(GameMainMgr_12201100.Instance.CURCHIP, index);
            int i = index;
            if (i < 0 || i > 4)
            {
                return;
            }
            Sprite_Chip.spriteName = "UI_Game_CM_" + i;
            Button_Chip.normalSprite = "UI_Game_CM_" + i;
            Sprite_Chip.MakePixelPerfect();
            SetChouma(index);
        }

        //设置筹码数量
        void SetChouma(int Index)
        {
            UILabel label = this.gameObject.transform.FindChild("Label_CM").gameObject.GetComponent<UILabel>();
            int chouma = GameMainMgr_12201100.Instance.ChipTypes[Index];
            // Values of ten thousand or more are shown in units of 万 using integer division. For
            // example, 25000 becomes "2万" and 9999 stays "9999".
            if (chouma >= 10000)
            {
                chouma = chouma / 10000;
                label.text = chouma + "万";
            }
            else
            {
                label.text = chouma + "";
            }
        }
    }
}
