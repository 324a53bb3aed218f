/*
 * Shows the round's settlement panel. ShowSprize reads the player's bets from the main view's chip
 * labels and picks one of three layouts by PrizeSpecial. It fills each result item with a car or
 * sum type, its amount and whether the player bet on it, then enables a position tween. When the
 * tween finishes, DefenAnimation shows the panel again and BlinkDefen counts the score label up
 * from 0 to the stored PlayerScore over about one second. ShowGameObject is the one switch for
 * visibility, and ShowSprize relies on the label and tween that ResLoad binds in Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Game_12200100
{
    /// <summary>
    /// 用于显示结算界面的一个脚本
    /// </summary>
    public class UISprizeResult : MonoBehaviour
    {
        /// <summary>
        /// 用来自动加载类对象
        /// </summary>
        private GameFacade facade;
        /// <summary>
        /// 把那个黑色的超出屏幕的区域碰撞器给刷上
        /// </summary>
        private GameObject OBJ_BlackCollider;
        /// <summary>
        /// 结算结果的那个图
        /// </summary>
        private GameObject OBJ_KJJG_Title;
        /// <summary>
        /// 两个国旗随机下注的
        /// </summary>
        private GameObject OBJ_UI_JS_DF;
        /// <summary>
        /// 防卫分数显示
        /// </summary>
        private GameObject OBJ_Label_DF;

        /// <summary>
        /// 结算类型一，两个中奖次数显示
        /// </summary>
        public GameObject SPRITE_2;
        /// <summary>
        /// 结算类型二，中了一个
        /// </summary>
        public GameObject SPRITE_4;
        /// <summary>
        /// 结算类型三，四个中奖次数
        /// </summary>
        public GameObject SPRITE_5;

        /// <summary>
        /// 赛车类型
        /// </summary>
        private UISprite SPRITE_CB;
        /// <summary>
        /// 冠亚和类型
        /// </summary>
        private UISprite SPRITE_ZXH;
        /// <summary>
        /// 防卫分数显示
        /// </summary>
        private UILabel Label_DF;
        /// <summary>
        /// 用来实现动画效果
        /// </summary>
        private TweenPosition TPosition;
        /// <summary>
        /// 缓存用户的分数
        /// </summary>
        private int playerScore = 100000;


        /// <summary>
        /// 结算界面类型
        /// </summary>
        public int PrizeSpecial = -99;

        /// <summary>
        /// 资源加载
        /// </summary>
        public void ResLoad()
        {
            // Children are looked up by their exact names directly under this transform, so the
            // prefab must keep these names.
            OBJ_BlackCollider = transform.FindChild("BlackCollider").gameObject;
            if (OBJ_BlackCollider == null)
            {
                Debug.LogError("加载资源失败OBJ_BlackCollider");
            }
            OBJ_KJJG_Title = transform.FindChild("UI_KJJG_Title").gameObject;
            if (OBJ_KJJG_Title == null)
            {
                Debug.LogError("加载资源失败OBJ_KJJG_Title");
            }
            OBJ_UI_JS_DF = transform.FindChild("UI_JS_DF").gameObject;
            if (OBJ_UI_JS_DF == null)
            {
                Debug.LogError("加载资源失败OBJ_UI_JS_DF");
            }
            OBJ_Label_DF = transform.FindChild("Label_DF").gameObject;
            if (OBJ_Label_DF == null)
            {
                Debug.LogError("加载资源失败OBJ_Label_DF");
            }
            // The tween moves this object itself and stays disabled until ShowSprize turns it on;
            // its finished callback is what starts the score count-up through DefenAnimation.
            TPosition = transform.GetComponent<TweenPosition>();

            //获取 动画的 文本组件
            Label_DF = OBJ_Label_DF.GetComponent<UILabel>();
            //禁止动画
            TPosition.enabled = false;
            //监听动画
            TPosition.SetOnFinished(DefenAnimation);
        }



        /// <summary>
        /// 初始化
        /// </summary>
        void Start()
        {
            // Registers a SprizeResultMediator built around this component with the facade;
            // OnDestroy removes it again by name.
            facade = GameFacade.Instance as GameFacade;
            facade.RegisterMediator(new SprizeResultMediator(this));

            ResLoad();
        }

        void Update()
        {
        }

        /// <summary>
        /// 检查下注内容
        /// </summary>
        /// <param name="type"></param>
        /// <param name="mMyBet"></param>
        /// <returns></returns>
        bool CheckBet(CAR_TYPE type, int[] mMyBet)
        {
            // A missing table returns false, which the caller passes to SetBet as "not bet on".
            if (mMyBet == null)
            {
                Debug.LogError("Error:没有找到你的信息");
                return false;
            }
            // Car bets are indexed directly by the enum's integer value in the 15-slot table, and
            // any positive amount counts as a bet on that car.
            if (mMyBet[(int)type] > 0)
            {
                return true;
            }
            return false;
        }



        /// <summary>
        /// 检查下注内容
        /// </summary>
        /// <param name="type"></param>
        /// <param name="mMyBet"></param>
        /// <returns></returns>
        bool CheckRRPBet(RRP_TYPE type, int[] mMyBet)
        {
            if (mMyBet == null)
            {
                Debug.LogError("Error:没有找到你的信息");
                return false;
            }
            // Sum-type bets sit after the car slots at an offset of 12: a type whose integer value
            // is 2 reads index 14, the last slot of the table built in ShowSprize.
            if (mMyBet[(int)type + 12] > 0)
            {
                return true;
            }
            return false;
        }
        public void ShowGameObject(bool state)
        {
            // Each fixed part is null-checked, so a call before ResLoad leaves them alone.
            if (OBJ_BlackCollider != null)
            {
                OBJ_BlackCollider.SetActive(state);
            }
            if (OBJ_KJJG_Title != null)
            {
                OBJ_KJJG_Title.SetActive(state);
            }
            if (OBJ_UI_JS_DF != null)
            {
                OBJ_UI_JS_DF.SetActive(state);
            }
            if (OBJ_Label_DF != null)
            {
                OBJ_Label_DF.SetActive(state);
            }
            // Only the layout that matches the current PrizeSpecial is toggled: 1 selects
            // SPRITE_4, 3 selects SPRITE_5, and any other value selects SPRITE_2, including the
            // starting value of -99.
            switch(PrizeSpecial)
            {
                case 1: if (SPRITE_4 != null)
                       SPRITE_4.SetActive(state); break;
                case 3: if (SPRITE_5 != null)
                        SPRITE_5.SetActive(state); break;
                default: if (SPRITE_2 != null)
                        SPRITE_2.SetActive(state); break;
            }
            // Hiding also rewinds the tween and turns off all three layouts whatever PrizeSpecial
            // is, so a layout shown under an earlier value is cleared before a new one appears.
            if (state == false)
            {
                if (TPosition != null)
                {
                    TPosition.ResetToBeginning();
                }
                if (SPRITE_2 != null)
                    SPRITE_2.SetActive(state);
                if (SPRITE_4 != null)
                    SPRITE_4.SetActive(state);
                if (SPRITE_5 != null)
                    SPRITE_5.SetActive(state);
            }
        }

        public void ShowSprize(SprizeResult result)
        {
            // This runs while PrizeSpecial still holds the previous round's value and before the
            // null check, so even a null result clears the old panel.
            ShowGameObject(false);
            if (result == null)
            {
                Debug.LogError("SprizeResult 显示结算界面");
                return;
            }
            //获取下注类型
            PrizeSpecial = result.PrizeSpecial;
            //将投注数据填入表里
            int[] mMyBet = new int[15];
            // Each of the 15 chip labels fills one slot. A label that fails to parse leaves its
            // slot at 0, because TryParse sets its out value to 0, so it counts as no bet. For
            // example, the text "500" gives the slot 500.
            for (int i = 0; i < 15; i++)
            {
                if (false == int.TryParse(GameMainView_12200100.Instance.XiaZhuChipList[i].text, out mMyBet[i]))
                {
                    Debug.LogError("Error:查找当前下注表错误：" + i);
                    NGUIDebug.Log("Error:查找当前下注表错误：" + i);
                }
            }

            //打开脚本显示
            ShowGameObject(true);
            // Case 3 fills four car items plus the sum item, case 1 fills three car items plus the
            // sum item, and any other value fills one car item plus the sum item. The second
            // SetBet argument of each item says whether the player staked on that result.
            switch (PrizeSpecial)
            {
                case 3: //根据中奖情况设置结算界面内容
                    SprizeResultItem item1 = SPRITE_5.transform.FindChild("UI_JS_CB_BG1").GetComponent<SprizeResultItem>();
                    SprizeResultItem item2 = SPRITE_5.transform.FindChild("UI_JS_CB_BG2").GetComponent<SprizeResultItem>();
                    SprizeResultItem item3 = SPRITE_5.transform.FindChild("UI_JS_CB_BG3").GetComponent<SprizeResultItem>();
                    SprizeResultItem item4 = SPRITE_5.transform.FindChild("UI_JS_CB_BG4").GetComponent<SprizeResultItem>();
                    //设置精灵
                    item1.SetCarCB(result.type1);
                    item2.SetCarCB(result.type2);
                    item3.SetCarCB(result.type3);
                    item4.SetCarCB(result.type4);
                    item1.SetBet(result.BetCar1, CheckBet(result.type1, mMyBet));
                    item2.SetBet(result.BetCar2, CheckBet(result.type2, mMyBet));
                    item3.SetBet(result.BetCar3, CheckBet(result.type3, mMyBet));
                    item4.SetBet(result.BetCar4, CheckBet(result.type4, mMyBet));

                    SprizeResultItem item5 = SPRITE_5.transform.FindChild("UI_JS_ZXH_BG").GetComponent<SprizeResultItem>();
                    item5.SetRRP(result.rrp);
                    item5.SetBet(result.BetRRp, CheckRRPBet(result.rrp, mMyBet));
                    break;
                    
                case 1:
                    // In this layout itemRRP, itemCB1 and itemCB2 hold cars type1 to type3; only
                    // UI_JS_ZXH_BG carries the sum type.
                    SprizeResultItem itemRRP = SPRITE_4.transform.FindChild("UI_JS_CB_BG1").GetComponent<SprizeResultItem>();
                    SprizeResultItem itemCB1 = SPRITE_4.transform.FindChild("UI_JS_CB_BG2").GetComponent<SprizeResultItem>();
                    SprizeResultItem itemCB2 = SPRITE_4.transform.FindChild("UI_JS_CB_BG3").GetComponent<SprizeResultItem>();

                    //设置精灵
                    itemRRP.SetCarCB(result.type1);
                    itemCB1.SetCarCB(result.type2);
                    itemCB2.SetCarCB(result.type3);

                    itemRRP.SetBet(result.BetCar1, CheckBet(result.type1, mMyBet));
                    itemCB1.SetBet(result.BetCar2, CheckBet(result.type2, mMyBet));
                    itemCB2.SetBet(result.BetCar3, CheckBet(result.type3, mMyBet));

                    SprizeResultItem itemRRP2 = SPRITE_4.transform.FindChild("UI_JS_ZXH_BG").GetComponent<SprizeResultItem>();
                    itemRRP2.SetRRP(result.rrp);
                    itemRRP2.SetBet(result.BetRRp, CheckRRPBet(result.rrp, mMyBet));
                    break;
                default:
                    SprizeResultItem itemBX1 = SPRITE_2.transform.FindChild("UI_JS_CB_BG").GetComponent<SprizeResultItem>();
                    itemBX1.SetCarCB(result.type1);
                    itemBX1.SetBet(result.BetCar1, CheckBet(result.type1, mMyBet));

                    SprizeResultItem itemBX2 = SPRITE_2.transform.FindChild("UI_JS_ZXH_BG").GetComponent<SprizeResultItem>();
                    itemBX2.SetRRP(result.rrp);
                    itemBX2.SetBet(result.BetRRp, CheckRRPBet(result.rrp, mMyBet));
                    break;
            }
            // The score is kept for BlinkDefen, and the label is reset to 0 so the count-up starts
            // from zero rather than from last round's figure.
            playerScore = result.PlayerScore;

            Label_DF.text = "0";

            //打开动画
            TPosition.enabled = true;
        }

        /// <summary>
        /// 进行防卫动画
        /// </summary>
        public void DefenAnimation()
        {
            // Runs when the tween finishes: it makes the panel visible again, then starts the
            // count-up coroutine.
            ShowGameObject(true);
            StartCoroutine(BlinkDefen());
        }

        IEnumerator BlinkDefen()
        {
            //等到 TPosition 动画播放完毕
            yield return new WaitForEndOfFrame();
            //开始动画部分
            bool isLoop = true;
            // t adds up real frame time, so the count takes about one second at any frame rate.
            float t = 0f;
            int value = 0;
            while (isLoop)
            {
                t += Time.deltaTime;
                // Mathf.Lerp clamps t to [0,1]. With playerScore 5000 and t at 0.5 the label shows
                // 2500, and once t passes 1 the value equals playerScore, so the last text written
                // is the full score.
                value = (int)Mathf.Lerp(0, playerScore, t);
                if (t > 1)
                {
                    //跳出循环
                    isLoop = false;
                    //更改文本
                    Label_DF.text = playerScore + "";
                }
                Label_DF.text = value + "";
                // Yields once per frame; the loop check fails on the frame after t passes 1.
                yield return new WaitForEndOfFrame();
            }
        }

        void OnDestroy()
        {
            // Removes the mediator by its name string, using the facade that Start stored.
            facade.RemoveMediator("SprizeResultMediator");
        }
    }
}
