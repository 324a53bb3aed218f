/*
 * Runs the slot grid for game 12101100. Its 15 sprites are in row order, so column c holds icons
 * c, c+5 and c+10. Start caches the sprites and label, SetPrize stores the server result, and
 * StartRun gives each column a stop time. Update must then be called every frame: it cycles the
 * kinds in each moving column and sets the column to the stored result once its time has passed.
 * When every column has stopped, Update stops the roll sound and plays the trigger sound if the
 * edict state is positive. Line and coin animations only relight the kinds already shown, using
 * mShow.
 */
using UnityEngine;

namespace Game_12101100
{
    /// <summary>
    /// 滚轮：5列3行共15个图标，GO_AniGroup 下的 Icon_1..Icon_15(按行排列，第一行是 Icon_1..Icon_5)，图标的精灵是
    /// UI_Game_Icon_图标种类(AnimationKind)，亮起时加 _Light；Label_LinePrize 显示正在播放的中奖线。
    /// 开始后各列依次停在服务器给的图标上，可以提前停止；自动(快速)停止时转得短，玩家不能停。
    /// 中奖线的动画数据每条线 5 个字节，依次是 5 列中亮起的图标序号(1..15，0 没有)
    /// </summary>
    public class AnimationRollLogic
    {
        private const int ROLL_COUNT = 5;           //列数
        private const int ICON_COUNT = 15;          //图标数
        private const float ROLL_TIME = 1.5f;       //第一列转动的时间
        private const float FAST_ROLL_TIME = 0.5f;  //快速停止时第一列转动的时间
        private const float ROLL_DELAY = 0.3f;      //每一列比前一列晚停
        private const float LIGHT_TIME = 1f;        //图标亮一次的时间

        private UISprite[] mIcons = new UISprite[ICON_COUNT];
        private UILabel mLinePrize;
        /// <summary>
        /// mShow records the kind each sprite shows, so cycling and lighting can read it back.
        /// </summary>
        private byte[] mShow = new byte[ICON_COUNT];    //显示的图标
        private byte[] mPrize = new byte[ICON_COUNT];   //服务器的结果
        private bool[] mRolling = new bool[ROLL_COUNT];
        private float[] mStopTime = new float[ROLL_COUNT];
        private bool mAutoStop = false;
        private bool mCanStop = true;
        private byte mEdictState = 0;
        private bool mFreeGame = false;
        private int mRollMusicId = -1;

        public void Start(GameObject aniGroup)
        {
            for (int i = 0; i < ICON_COUNT; i++)
            {
                mIcons[i] = aniGroup.transform.FindChild("Icon_" + (i + 1)).GetComponent<UISprite>();
            }
            mLinePrize = aniGroup.transform.FindChild("Label_LinePrize").GetComponent<UILabel>();
            // StopAnimations shows mPrize, which is all zero at this point until InitAnimation or
            // SetPrize fills it.
            StopAnimations();
        }

        /// <summary>
        /// 进入游戏时的图标
        /// </summary>
        public void InitAnimation(byte[] icons)
        {
            for (int i = 0; i < ICON_COUNT; i++)
            {
                // Also copied into mPrize, so a later CheckPrize or StopAnimations shows the same
                // icons.
                mPrize[i] = icons[i];
                ShowIcon(i, icons[i], false);
            }
        }

        /// <summary>
        /// 这一局的结果：停下时的图标，圣旨(免费游戏)出现时停下播放触发声，免费游戏中播放免费游戏的转动声
        /// </summary>
        public void SetPrize(byte[] icons, byte edictState, bool freeGame)
        {
            System.Array.Copy(icons, mPrize, ICON_COUNT);
            mEdictState = edictState;
            mFreeGame = freeGame;
        }

        public void StartRun()
        {
            StopAnimations();
            // With ROLL_TIME 1.5 and ROLL_DELAY 0.3, the columns stop 1.5, 1.8, 2.1, 2.4 and 2.7
            // seconds after the start; in fast mode they stop at 0.5 to 1.7 seconds.
            float rollTime = mAutoStop ? FAST_ROLL_TIME : ROLL_TIME;
            for (int roll = 0; roll < ROLL_COUNT; roll++)
            {
                mRolling[roll] = true;
                mStopTime[roll] = Time.time + rollTime + roll * ROLL_DELAY;
            }
        }

        public bool IsRunning()
        {
            for (int roll = 0; roll < ROLL_COUNT; roll++)
            {
                if (mRolling[roll])
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 每帧：转动的列换下一个图标，到时间的列停在结果上；全部停下时停止转动声
        /// </summary>
        public void Update()
        {
            for (int roll = 0; roll < ROLL_COUNT; roll++)
            {
                if (!mRolling[roll])
                {
                    continue;
                }
                bool stop = mStopTime[roll] <= Time.time;
                // Steps by ROLL_COUNT to visit each row of this column; column 2 updates icons 2,
                // 7 and 12.
                for (int i = roll; i < ICON_COUNT; i += ROLL_COUNT)
                {
                    // A moving icon advances one kind per Update call and wraps at
                    // ANIMATION_KIND_MAX, so the cycling speed follows the frame rate.
                    ShowIcon(i, stop ? mPrize[i] : (byte)((mShow[i] + 1) % (int)AnimationKind.ANIMATION_KIND_MAX), false);
                }
                // The column stops moving on the same frame its icons are set to the result.
                mRolling[roll] = !stop;
            }
            // Checked after the loop, so the frame on which the last column stops already takes
            // this branch.
            if (!IsRunning())
            {
                StopRollMusic();
                if (0 < mEdictState)
                {
                    GameUIManager_12101100.Instance.PlayMusic(MusicKind.MUSIC_TRIGGER);
                }
            }
        }

        /// <summary>
        /// 玩家停止：还在转的列下一帧全部停下(自动停止时不能停)
        /// </summary>
        public void StopRun()
        {
            if (!mCanStop)
            {
                return;
            }
            for (int roll = 0; roll < ROLL_COUNT; roll++)
            {
                // Setting every stop time to now makes all moving columns show the result on the
                // next Update. Columns that have already stopped stay as they are, because Update
                // skips them.
                mStopTime[roll] = Time.time;
            }
        }

        /// <summary>
        /// autoStop 快速停止，canStop 玩家可以提前停止
        /// </summary>
        public void SetAutoStop(bool autoStop, bool canStop)
        {
            mAutoStop = autoStop;
            mCanStop = canStop;
        }

        /// <summary>
        /// 对奖：每个图标都是服务器的结果
        /// </summary>
        public void CheckPrize()
        {
            for (int i = 0; i < ICON_COUNT; i++)
            {
                ShowIcon(i, mPrize[i], false);
            }
        }

        public void StopAnimations()
        {
            CheckPrize();
            mLinePrize.text = string.Empty;
        }

        public void PlayRollMusic()
        {
            StopRollMusic();
            // Any earlier loop is stopped first, so only one roll sound id is tracked. The
            // free-game choice reads mFreeGame, so SetPrize should come first.
            mRollMusicId = GameUIManager_12101100.Instance.PlayMusic(mFreeGame ? MusicKind.MUSIC_FREESPIN_1 : MusicKind.MUSIC_SPIN_1, true);
        }

        /// <summary>
        /// 一条中奖线的动画：线上的图标亮起(play)或熄灭，显示线号和倍数
        /// </summary>
        public void PlayLineAnimation(byte[] lineAni, int offset, byte lineIndex, int point, bool play, bool loop)
        {
            LightIcons(lineAni, offset, play);
            // lineIndex is zero-based and shown one-based; for example, index 0 with point 20
            // shows "第1线 20倍".
            mLinePrize.text = play ? "第" + (lineIndex + 1) + "线 " + point + "倍" : string.Empty;
        }

        /// <summary>
        /// 铜钱或免费游戏的动画：图标亮起或熄灭，有倍数时显示倍数
        /// </summary>
        public void PlayCoinAnimation(byte[] lineAni, int offset, int point, bool play, bool loop)
        {
            LightIcons(lineAni, offset, play);
            // The label stays empty when point is 0 or when the icons are being switched off.
            mLinePrize.text = play && 0 < point ? point + "倍" : string.Empty;
        }

        /// <summary>
        /// 图标亮 count 次的时间
        /// </summary>
        public float GetLightAnimationDelta(int count)
        {
            // For example, a count of 3 gives 3 seconds.
            return count * LIGHT_TIME;
        }

        private void LightIcons(byte[] lineAni, int offset, bool play)
        {
            for (int roll = 0; roll < ROLL_COUNT; roll++)
            {
                // Entries are 1-based icon numbers, and 0 becomes -1 and is skipped. For example,
                // 1, 7, 13, 0, 0 lights icons 0, 6 and 12.
                int icon = lineAni[offset + roll] - 1;
                if (0 <= icon && icon < ICON_COUNT)
                {
                    // Draws the icon again with its current kind, changing only the _Light suffix.
                    ShowIcon(icon, mShow[icon], play);
                }
            }
        }

        private void ShowIcon(int index, byte kind, bool light)
        {
            mShow[index] = kind;
            // For example, kind 3 lit gives the sprite name "UI_Game_Icon_3_Light".
            mIcons[index].spriteName = "UI_Game_Icon_" + kind + (light ? "_Light" : string.Empty);
        }

        private void StopRollMusic()
        {
            // -1 means no roll sound is playing, and it is set back to -1 after the sound is
            // stopped so a second call does nothing.
            if (0 <= mRollMusicId)
            {
                GameUIManager_12101100.Instance.m_MusicPlay.StopGameSound(mRollMusicId);
                mRollMusicId = -1;
            }
        }
    }
}
