/*
 * Represents one betting area. Releasing the left mouse button asks the main view to place a bet
 * on area Index, and releasing the right button asks for a withdrawal; nothing happens while Index
 * is negative. PlayNoteAreaBlink raises the sprite and both labels to a fixed depth and toggles
 * their alpha through repeated Invoke calls. StopNoteAreaBlink restores the depths captured in
 * Start. LabelBase, LabelChip, Index and MainVeiw are set from outside and must be assigned before
 * Start and before the first press.
 */
using UnityEngine;

namespace Game_12201100
{
    /// <summary>
    /// 一个下注区：左键下注，右键退注；开奖后闪烁(12201100)
    /// </summary>
    public class UIXiaZhu : MonoBehaviour
    {
        [HideInInspector]
        public UISprite SpriteNote;
        [HideInInspector]
        public UILabel LabelBase;
        [HideInInspector]
        public UILabel LabelChip;
        /// <summary>
        /// A value of -1 marks an area that is not yet bound, and OnPress ignores it.
        /// </summary>
        [HideInInspector]
        public int Index = -1;
        [HideInInspector]
        public GameMainView_12201100 MainVeiw;

        private int Count = 0;
        private float Delay;
        private bool IsActive = false;

        private int BlinkDepth = 28;

        private int FormLabelDepth;
        private int FormButtonDepth;
        void Start()
        {
            // These saved depths are what StopNoteAreaBlink restores, so Start must run before any
            // blink begins.
            SpriteNote = this.gameObject.GetComponentInChildren<UISprite>();
            FormButtonDepth = SpriteNote.depth;
            FormLabelDepth = LabelBase.depth;
        }

        void OnPress()
        {
            if (Index < 0)
            {
                return;
            }
            //左键
            if (Input.GetMouseButtonUp(0))
            {
                MainVeiw.RequestXiaZhu(Index, 1);
            }
            //右键
            else if (Input.GetMouseButtonUp(1))
            {
                MainVeiw.RequestXiaZhu(Index, 0);
            }
        }

        /// <summary>
        /// 用于下注区域闪烁
        /// </summary>
        public void PlayNoteAreaBlink(int count = -1, float delay = 0.2f)
        {
            // A count of -1 blinks until StopNoteAreaBlink is called. A positive count gives
            // count-1 toggles: with count 3, ticks 1 and 2 toggle and tick 3 stops.
            Count = count;
            Delay = delay;
            SpriteNote.depth = BlinkDepth;
            LabelBase.depth = BlinkDepth;
            LabelChip.depth = BlinkDepth;
            SpriteNote.alpha = 1;
            LabelBase.alpha = 1;
            LabelChip.alpha = 1;
            IsActive = true;
            // Cancels any pending tick, so calling this again does not leave two timer chains
            // running.
            this.CancelInvoke("BlinkNoteArea");
            this.Invoke("BlinkNoteArea", Delay);
        }

        /// <summary>
        /// 下注区域闪烁
        /// </summary>
        private void BlinkNoteArea()
        {
            if (Count != -1)
            {
                Count--;
                if (Count == 0)
                {
                    StopNoteAreaBlink();
                    return;
                }
            }


            // Everything starts visible (IsActive is true after PlayNoteAreaBlink), so the first
            // tick hides the area.
            IsActive = !IsActive;
            if (IsActive)
            {
                SpriteNote.alpha = 1;
                LabelBase.alpha = 1;
                LabelChip.alpha = 1;
            }
            else
            {
                SpriteNote.alpha = 0;
                LabelBase.alpha = 0;
                LabelChip.alpha = 0;
            }

            // Schedules itself again. The chain ends only when StopNoteAreaBlink calls
            // CancelInvoke or the count reaches zero.
            this.Invoke("BlinkNoteArea", Delay);
        }

        /// <summary>
        /// 停止闪烁
        /// </summary>
        public void StopNoteAreaBlink()
        {
            SpriteNote.depth = FormButtonDepth;
            LabelBase.depth = FormLabelDepth;
            LabelChip.depth = FormLabelDepth;
            SpriteNote.alpha = 1;
            LabelBase.alpha = 1;
            LabelChip.alpha = 1;
            this.CancelInvoke("BlinkNoteArea");
        }
    }
}
