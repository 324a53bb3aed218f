/*
 * Drives one player's seat on the table UI: gun level and barrel sprites, money and name labels,
 * reward bubbles, a stack of up to three money pop-ups, the lock-on aim marker, and bullet firing.
 * Init must run first, because it hides everything, allocates the pop-up slots and caches the gun
 * centre in Parent_FirstUI space; ShowUserInfo then fills the seat and records whether it is the
 * local player's. Update ticks several countdowns and, while a locked fish is alive and hittable,
 * turns the gun toward it. ShotGun charges the gun level, spawns a pooled bullet and tracks it by
 * ID. Seats read one another through the manager's PlayerGroups, so a fish locked by both the
 * local seat and another seat shows only the local marker.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Game_Common;

namespace Game_40000106
{
    public class UIPlayerGroup_40000106 : MonoBehaviour
    {
        public GameObject Effect_Flash;
        public GameObject Obj_Gun_Two;
        public GameObject Obj_Gun_Three;
        public GameObject Obj_ShotTarget;         //锁定目标的，画面上那个大的
        public GameObject Obj_BigMoneyReward;         //打死鱼获得的大额的金钱特效
        public GameObject Obj_SmallMoneyReward;                 //打死鱼获得的小额的金钱特效
        public GameObject Obj_EXPLevelGroup;
        public GameObject Obj_UpEXPLevelAni;

        public Transform Parent_Gun;        //炮台炮节点
        public Transform Trans_BulletPosition;          //子弹节点
        public Transform Trans_Center;      //玩家炮台节点
        public UISpriteAnimation UISpriteAni_Boom;                  //炸弹爆炸特效
        public UISpriteAnimation UISpriteAni_Boom2;                  //炸弹爆炸特效

        public UISlider UISlider_Exp;
        public UILabel UILbl_ExpLevel;
        public UILabel UILbl_ExpLevelPercent;
        public Transform Trans_Aim; //玩家所处位置的标识
        public UILabel UILbl_GunLevel;  //炮倍数
        public UILabel UILbl_NickName;  //名字
        public UILabel UILbl_LeftBullet;    //剩余金钱
        public UILabel UILbl_SmallMoneyReward;          //小球标识中间的显示金钱文本
        public UILabel UILbl_BigMoneyReward;                   //大球标识中间的显示金钱文本
        public UILabel UILbl_Aim;   //玩家位置标识中那个数字
        public UISprite UISprite_GunTwo;
        public UISprite UISprite_GunThree;
        public UITexture UITexture_Aim; //锁定目标的光圈
        public UISprite UISprite_Power; //能量炮标志

        public SUserBaseInfo UserInfo;
        /// <summary>
        /// Countdown in seconds. Each time it runs out, Update asks the pop-up in slot 2 to hide
        /// and restarts the count at 3. AddMoneyAnimation also resets it to 3, so steady pop-ups
        /// keep the stack visible.
        /// </summary>
        private float HideTime = 3f;
        [HideInInspector]
        public bool IsMyGroup;                          //用来判定是我的枪还是其它枪
        [HideInInspector]
        public Fish_40000106 FollowTargetFish;           //玩家锁定的目标
        /// <summary>
        /// The clone is parented under Obj_ShotTarget with its collider and fish script disabled,
        /// so it is only for display. Update rebuilds it whenever it is null while a hittable
        /// target is locked.
        /// </summary>
        private GameObject FollowTargetCloneFishObj;       //Fish_40000106复制出的克隆体
        public Transform[] Parent_MoneyAnimations;          //金币特效的父节点

        [HideInInspector]
        public Dictionary<ushort, Bullet_40000106> DicBullets = new Dictionary<ushort, Bullet_40000106>();
        [HideInInspector]
        public GameObject[] MoneyAnimations;                       //存3个金币特效
        /// <summary>
        /// Set to 5 by ShowMoneyRewardEffect; when Update counts it down past zero, both reward
        /// bubbles are hidden.
        /// </summary>
        private float MoneyRewardTime; //奖励时间界限
        private float MyFlashEffectTime;                           //自己的闪烁提示倒计时
        /// <summary>
        /// Flipped on every AddMoneyAnimation call, so consecutive pop-ups alternate their colour
        /// flag.
        /// </summary>
        private bool IsMoneyRed;                             //得分标签的颜色标志

        private byte _PowerFlag;
        /// <summary>
        /// Update aims the gun with one formula for values up to 2 and the mirrored formula for
        /// values above 2.
        /// </summary>
        public int Direction;
        /// <summary>
        /// Cached once in Init and not refreshed afterwards; Update measures the direction to the
        /// locked fish from this point.
        /// </summary>
        public Vector3 LocalTransCenterPos;
        /// <summary>
        /// Used only by seats that are not the local player's: ShotGun skips the visual part of a
        /// shot while this is above zero, then sets it to 0.04 s.
        /// </summary>
        private float ShotIntervalTime;         //子弹发射间隔
        [HideInInspector]
        public int HelJiQiRen_ID;


        public ChangeGunShoot_40000106 rightbutton;//右键
        public ChangeGunShoot_40000106 leftbutton;//左键
        public GameObject BaoJi_Object;

        void Start()
        {
		
        }

        /// <summary>
        /// Also leaves the object inactive, so OnEnable and its button setup run later, when the
        /// seat is shown.
        /// </summary>
        public void Init(int id)
        {
            HideAllUI();
            // Seat id 2, for example, selects the sprite "UI_PlayerGoldBox_2".
            transform.FindChild("GoldBox").GetComponent<UISprite>().spriteName = "UI_PlayerGoldBox_" + id;
            gameObject.SetActive(false);

            MoneyAnimations = new GameObject[3];
            // Converted into the same space that Update later uses for fish positions, so the two
            // can be subtracted directly.
            LocalTransCenterPos = GameUIManager_40000106.Instance.Parent_FirstUI.InverseTransformPoint(Trans_Center.position);
        }

        //默认隐藏所有的界面
        void HideAllUI()
        {
            UISpriteAni_Boom.enabled = false;
            Effect_Flash.SetActive(false);
            Obj_Gun_Two.SetActive(false);
            Obj_Gun_Three.SetActive(false);
            UISprite_Power.gameObject.SetActive(false);
            Obj_ShotTarget.SetActive(false);
            UITexture_Aim.gameObject.SetActive(false);
            Trans_Aim.gameObject.SetActive(false);
            Obj_BigMoneyReward.SetActive(false);
            Obj_SmallMoneyReward.SetActive(false);
            Obj_EXPLevelGroup.SetActive(false);
            BaoJi_Object.SetActive(false);

        }
        void OnEnable()
        {
            StartCoroutine(SetButtonOff());
        }
        IEnumerator SetButtonOff()//由于此租件默认是在不显示的时候生成的，非自己为false，所以在自身显示的时候设置一下按钮即可
        {
           
            // Waits one fixed update before reading IsMyGroup, so a value set just after
            // activation is still picked up. Only the local seat shows the gun-change buttons, and
            // a missing button reference is skipped.
            yield return new WaitForFixedUpdate();
            if (!IsMyGroup)
            {
                Debug.LogError("被设置为空");
                if (rightbutton)
                {
                    rightbutton.gameObject.SetActive(false);
                }
                if (leftbutton)
                {
                    leftbutton.gameObject.SetActive(false);
                }
            }
            else
            {
                Debug.LogError("打开");
                if (rightbutton)
                {
                    rightbutton.gameObject.SetActive(true);
                }
                if (leftbutton)
                {
                    leftbutton.gameObject.SetActive(true);
                }
            }
        }
        //显示玩家信息倒下球
        public void ShowUserInfo(SUserBaseInfo userInfo, bool isMy)
        {
            // Resets the seat for a newly seated player. Cannon level and barrel count come from
            // the first config entries, and only once config has arrived. Money and name come from
            // userInfo, and the power flag goes back to 0. The local seat gets a green marker, a
            // 10-second flash and a shifted MoneyTeam node; other seats get a blue marker.
            HideAllUI();
            UserInfo = userInfo;
            DicBullets = new Dictionary<ushort, Bullet_40000106>();
            if (GameManager_40000106.Instance.HasReceiveConfigData)
            {
                UILbl_GunLevel.text = GameManager_40000106.Instance.ConfigData.nCannonLevelValList[0].ToString();
                // A configured barrel count of 2 shows the two-barrel gun; any other value shows
                // the three-barrel one.
                if (GameManager_40000106.Instance.ConfigData.nCannonShowNumList[0] == 2)
                {
                    Obj_Gun_Two.SetActive(true);
                }
                else
                {
                    Obj_Gun_Three.SetActive(true);
                }

                ShowExpInfo();
            }

            UILbl_LeftBullet.text = userInfo.iMoney.ToString();
            UILbl_NickName.text = userInfo.szNickName;
            // Assigning through the PowerFlag setter switches the barrels back to the A sprites.
            PowerFlag = 0;
            MyFlashEffectTime = 0f;

            IsMyGroup = false;
            Effect_Flash.SetActive(false);
            if (isMy)
            {
                MyFlashEffectTime=10f;
                IsMyGroup = true;
                Effect_Flash.SetActive(true);

                Trans_Aim.GetComponent<UISprite>().spriteName = "Aim_Green";
                // Desk station 0 gives "01", but station 9 gives "010", because the zero is always
                // prefixed.
                UILbl_Aim.text = "0" + (UserInfo.iDeskStation + 1).ToString();
                Transform moneyTeam = transform.FindChild("MoneyTeam");
                if (moneyTeam)
                {
                    // The node moves 20 units left of wherever it currently is, so each call for
                    // the local seat adds another 20.
                    moneyTeam.localPosition = new Vector3(moneyTeam.localPosition.x - 20, moneyTeam.localPosition.y, moneyTeam.localPosition.z);
                }
            }
            else
            {				
                UILbl_Aim.text = (UserInfo.iDeskStation + 1).ToString();
                Trans_Aim.GetComponent<UISprite>().spriteName = "Aim_Blue";
            }
        }

        //更新玩家信息金钱
        public void UpDateUserInfo()
        {
            // Refreshes the money label and shows BaoJi_Object only while money is strictly above
            // the configured threshold; an equal amount hides it. For the local seat, the
            // settlement callback also gets the new amount if one is registered. ConfigData must
            // already be present.
            UILbl_LeftBullet.text = UserInfo.iMoney.ToString();
            if(UserInfo.iMoney > GameManager_40000106.Instance.ConfigData.iTipBaoJiMoney)
            {
                BaoJi_Object.SetActive(true);
            }
            else
            {
                BaoJi_Object.SetActive(false);
            }
            if (IsMyGroup&&Game_Fish.UISettlement.ReSetMyMoney!=null)
            {
                Game_Fish.UISettlement.ReSetMyMoney(UserInfo.iMoney);
            }
        }
        //显示经验条信息
        public void ShowExpInfo()
        {
        }

        //升级经验
        public IEnumerator UpdateExpLevel(MSG_GR_UpdateLevel updateLevelMsg)
        {
            // A coroutine, so it must be started with StartCoroutine. It stores the new level and
            // experience, and on an upgrade replays the level-up animation from its first frame
            // for 2 seconds before hiding it.
            UserInfo.iGameLevel = updateLevelMsg.ilevelVal;
            UserInfo.iExperience = updateLevelMsg.iExpValCount;
            if (updateLevelMsg.iUpgrade > 0)
            {
                Obj_UpEXPLevelAni.SetActive(true);
                Obj_UpEXPLevelAni.GetComponent<UISpriteAnimation>().ResetToBeginning();
                yield return new WaitForSeconds(2f);
                Obj_UpEXPLevelAni.SetActive(false);
            }
            ShowExpInfo();
        }

        void Update()
        {
            if (HideTime > 0)
            {
                HideTime -= Time.deltaTime;
            }
            else
            {
                // Slot 2 is the oldest pop-up; HideObject is sent to its UIMoneyEffect_40000106
                // component rather than destroying it here.
                if (MoneyAnimations[2] != null)
                {
                    MoneyAnimations[2].GetComponent<UIMoneyEffect_40000106>().HideObject();
                }
                HideTime = 3;
            }
            //处理旋转
            if (FollowTargetFish != null && !FollowTargetFish.IsDead && FollowTargetFish.IsCanHit)
            {
                // SetLockFish skips the clone when the fish was not yet hittable, so the clone is
                // built here once it becomes hittable.
                if (FollowTargetCloneFishObj == null)
                {
                    SetLockFish(FollowTargetFish);
                }
                Vector3 curFishPos = GameUIManager_40000106.Instance.Parent_FirstUI.InverseTransformPoint(FollowTargetFish.transform.position);
                // The fish's own z is copied into the centre point so that only the x and y offset
                // count. The result is normalised, so distance does not matter.
                Vector3 directionPos=(curFishPos-new Vector3(LocalTransCenterPos.x,LocalTransCenterPos.y,curFishPos.z)).normalized;
                // Vector3.Angle is unsigned (0 to 180), so the branch on Direction supplies the
                // mirroring. For a fish straight along +y, the angle is 90 and both branches give
                // z = 0. Along +x, the angle is 0, giving -90 in the first branch and +90 in the
                // second.
                float  angle=Vector3.Angle(directionPos,Vector3.right);
                if (Direction <= 2)
                {
                    Parent_Gun.localEulerAngles = new Vector3(0, 0, angle - 90);
                }
                else
                {
                    Parent_Gun.localEulerAngles = new Vector3(0, 0, 90 - angle);
                }
                Trans_Aim.position=FollowTargetFish.transform.position;
            }
            else if (FollowTargetCloneFishObj != null)
            {
                // Runs once after the locked fish dies, becomes unhittable or is released. It
                // removes the clone and this seat's markers.
                Destroy(FollowTargetCloneFishObj);
                Trans_Aim.gameObject.SetActive(false);
                UITexture_Aim.gameObject.SetActive(false);
                Obj_ShotTarget.SetActive(false);
                // When the local seat drops its lock, other seats locking the same fish get back
                // the markers that SetLockFish hid.
                if (IsMyGroup && FollowTargetFish != null)
                {
                    for (int i = 0; i < GameUIManager_40000106.Instance.PlayerGroups.Length; i++)
                    {
                        if (!GameUIManager_40000106.Instance.PlayerGroups[i].IsMyGroup && FollowTargetFish.Equals(GameUIManager_40000106.Instance.PlayerGroups[i].FollowTargetFish))
                        {
                            GameUIManager_40000106.Instance.PlayerGroups[i].Trans_Aim.gameObject.SetActive(true);
                        }
                    }
                }
                // Clearing the lock stops this branch from repeating. A fish that is only
                // temporarily unhittable is therefore not re-locked automatically.
                FollowTargetFish = null;
            }

            if (ShotIntervalTime > 0)
            {
                ShotIntervalTime -= Time.deltaTime;
            }
            if (MoneyRewardTime > 0)
            {
                MoneyRewardTime -= Time.deltaTime;
                if (MoneyRewardTime <= 0)
                {
                    Obj_SmallMoneyReward.SetActive(false);
                    Obj_BigMoneyReward.SetActive(false);
                }
            }

            // Counts down the 10-second flash that ShowUserInfo starts for the local seat.
            if (MyFlashEffectTime > 0)
            {
                MyFlashEffectTime -= Time.deltaTime;
                if (MyFlashEffectTime <= 0)
                {
                    Effect_Flash.SetActive(false);
                }
            }

        }

        //显示奖励的金钱特效
        public void ShowMoneyRewardEffect(int totalMoney, bool isBig)
        {
            // Shows exactly one of the two bubbles with the total and restarts the 5-second timer
            // that Update uses to hide both.
            if (isBig)
            {
                Obj_SmallMoneyReward.SetActive(false);
                Obj_BigMoneyReward.SetActive(true);
                UILbl_BigMoneyReward.text = totalMoney.ToString();
            }
            else
            {
                Obj_SmallMoneyReward.SetActive(true);
                Obj_BigMoneyReward.SetActive(false);
                UILbl_SmallMoneyReward.text = totalMoney.ToString();
            }
            MoneyRewardTime = 5f;
        }

        //添加金钱动画
        public void AddMoneyAnimation(int totalMoney, int rateNum, bool isUp)
        {
            // New pop-ups fill the slots from 2 upward and then stack at slot 0, and the oldest is
            // destroyed when a fourth arrives. Tracing from empty: A gives [_,_,A], B gives
            // [_,B,A], C gives [C,B,A]. D first shifts the stack to [_,C,B] (A destroyed) and then
            // gives [D,C,B].
            HideTime = 3f;
            // A full slot 0 means no room above, so slot 2 is destroyed and every slot moves down
            // one, leaving slot 0 free.
            if (MoneyAnimations[0] != null)
            {
                if (MoneyAnimations[2] != null)
                {
                    Destroy(MoneyAnimations[2]);
                }
                for (int i = 2; i >= 1; i--)
                {
                    MoneyAnimations[i] = MoneyAnimations[i - 1];
                }
                MoneyAnimations[0] = null;
            }
            IsMoneyRed = !IsMoneyRed;
            GameObject curMoneyAnimation;
            if (isUp)
            {
                curMoneyAnimation = Instantiate(GameUIManager_40000106.Instance.Pre_MoneyAniUp) as GameObject;
            }
            else
            {
                curMoneyAnimation = Instantiate(GameUIManager_40000106.Instance.Pre_MoneyAniDown) as GameObject;
            }

            bool flag = false;
            // The new pop-up goes into the slot just before the first occupied slot among 1 and 2.
            // If neither is occupied, it takes slot 2.
            for (int i = 1; i <= 2; i++)
            {
                if (MoneyAnimations[i] != null)
                {
                    if (MoneyAnimations[i-1])
                    {
                        Destroy(MoneyAnimations[i-1]);
                    }
                    MoneyAnimations[i-1] = curMoneyAnimation;
                    flag = true;
                    break;
                }
            }
            if (!flag)
            {
                if (MoneyAnimations[2])
                {
                    Destroy(MoneyAnimations[2]);
                }
                MoneyAnimations[2] = curMoneyAnimation;
            }
            // Every occupied slot is re-anchored and its transform reset, so pop-ups moved by the
            // shift appear at their new anchors.
            for (int i = 0; i < 3; i++)
            {
                if (MoneyAnimations[i] != null)
                {
          
                    MoneyAnimations[i].transform.parent = Parent_MoneyAnimations[i];
                    MoneyAnimations[i].transform.localPosition = Vector3.zero;
                    MoneyAnimations[i].transform.localEulerAngles = Vector3.zero;
                    MoneyAnimations[i].transform.localScale = Vector3.one;
                }
            }

            // Initialised only after it is placed, with this seat passed in so the effect can call
            // back into it.
            curMoneyAnimation.GetComponent<UIMoneyEffect_40000106>().InitData(totalMoney, rateNum, IsMoneyRed, isUp, this);
        }

        /// <summary>
        /// Removes the oldest pop-up, the highest occupied slot of 2 and 1, then moves every slot
        /// down one and re-anchors them, so [C,B,A] becomes [_,C,B]. A pop-up alone in slot 0 is
        /// left as it is.
        /// </summary>
        public void ShowMoney()
        {
            for (int i = 2; i >= 1; i--)
            {
                if (MoneyAnimations[i] != null)
                {
                    Destroy(MoneyAnimations[i]);
                    for (int j = 2; j >= 1; j--)
                    {
                        MoneyAnimations[j] = MoneyAnimations[j - 1];
                    }
                    MoneyAnimations[0] = null;
                    for (int j = 0; j < 3; j++)
                    {
                        if (MoneyAnimations[j] != null)
                        {
              
                            MoneyAnimations[j].transform.parent = Parent_MoneyAnimations[j];
                            MoneyAnimations[j].transform.localPosition = Vector3.zero;
                            MoneyAnimations[j].transform.localEulerAngles = Vector3.zero;
                            MoneyAnimations[j].transform.localScale = Vector3.one;
                        }
                    }

                    break;
                }
            }
        }

        //切换炮&return 相关的炮塔
        public GameObject ChangeGunLevel(int gunLevel, bool isTwo)
        {
            // Exactly one barrel object ends up active. ShotGun uses the returned object to play
            // its TweenPosition.
            UILbl_GunLevel.text = gunLevel.ToString();
            if (isTwo)
            {
                Obj_Gun_Two.SetActive(true);
                Obj_Gun_Three.SetActive(false);
                return Obj_Gun_Two;
            }
            else
            {
                
				Obj_Gun_Three.SetActive(true);
                Obj_Gun_Two.SetActive(false);
                return Obj_Gun_Three;
            }
            
        }

        //设置玩家锁定的目标
        public void SetLockFish(Fish_40000106 targetFish)
        {
            // The old clone is destroyed even when the new target is the same fish.
            if (FollowTargetCloneFishObj != null)
            {
                Destroy(FollowTargetCloneFishObj);
            }
            // A fish that exists but cannot be hit yet is stored without clone or markers; Update
            // completes the lock once it becomes hittable.
            if (targetFish != null && !targetFish.IsCanHit)
            {
                FollowTargetFish = targetFish;
                return;
            }

            // Before switching targets, the local seat gives back the markers other seats had
            // hidden for its previous fish.
            if (IsMyGroup && FollowTargetFish != null)
            {
                for(int i=0;i<GameUIManager_40000106.Instance.PlayerGroups.Length;i++)
                {
                    if(FollowTargetFish.Equals(GameUIManager_40000106.Instance.PlayerGroups[i].FollowTargetFish)&&!GameUIManager_40000106.Instance.PlayerGroups[i].IsMyGroup)
                    {
                        GameUIManager_40000106.Instance.PlayerGroups[i].Trans_Aim.gameObject.SetActive(true);
                    }
                }
            }
            if (targetFish != null)
            {   FollowTargetCloneFishObj = GameUIManager_40000106.Instance.CreateFish(targetFish.FishData, targetFish.FishPointList, 215, false, false);
                // CreateFish may return null; then nothing is shown, but the lock is still stored
                // at the end.
                if (FollowTargetCloneFishObj != null)
                {
                    Obj_ShotTarget.SetActive(true);
                    Trans_Aim.gameObject.SetActive(true);
                    UITexture_Aim.gameObject.SetActive(true);

                    // On the local seat, other seats' markers on this fish are hidden. On any
                    // other seat, its own marker is hidden if the local seat already locks this
                    // fish.
                    if (IsMyGroup)
                    {
                        for (int i = 0; i < GameUIManager_40000106.Instance.PlayerGroups.Length; i++)
                        {
                            if (targetFish.Equals(GameUIManager_40000106.Instance.PlayerGroups[i].FollowTargetFish) && !GameUIManager_40000106.Instance.PlayerGroups[i].IsMyGroup)
                            {
                                GameUIManager_40000106.Instance.PlayerGroups[i].Trans_Aim.gameObject.SetActive(false);
                            }
                        }
                    }
                    else if (targetFish.Equals(GameUIManager_40000106.Instance.MyPlayerGroup.FollowTargetFish))
                    {
                        Trans_Aim.gameObject.SetActive(false);
                    }

                    // The clone must not be hit or run fish logic itself; only its child object is
                    // forced visible.
                    FollowTargetCloneFishObj.collider.enabled = false;
                    FollowTargetCloneFishObj.GetComponent<Fish_40000106>().MyChildObj.SetActive(true);
                    FollowTargetCloneFishObj.GetComponent<Fish_40000106>().enabled=false;
                    FollowTargetCloneFishObj.transform.parent = Obj_ShotTarget.transform;
                    FollowTargetCloneFishObj.transform.localPosition = Vector3.zero;
                    // Special kinds get a different rotation and a 15-unit drop. The kinds listed
                    // below get the same drop on top of the standard -90 x rotation.
                    if (targetFish.IsSpecailFish(targetFish.FishData.btFishKind))
                    {
                        FollowTargetCloneFishObj.transform.localEulerAngles = new Vector3(0f, 90f, 0f);
                        FollowTargetCloneFishObj.transform.localPosition = new Vector3(FollowTargetCloneFishObj.transform.localPosition.x, FollowTargetCloneFishObj.transform.localPosition.y - 15, FollowTargetCloneFishObj.transform.localPosition.z);
                    }
                    else
                    {
                        FollowTargetCloneFishObj.transform.localEulerAngles = new Vector3(-90f, 90f, 0f);
                        if (targetFish.FishData.btFishKind == 21 ||
                               targetFish.FishData.btFishKind == 22 || targetFish.FishData.btFishKind < 6 || targetFish.FishData.btFishKind == 9 ||
                            targetFish.FishData.btFishKind == 10)
                        {
                            FollowTargetCloneFishObj.transform.localPosition = new Vector3(FollowTargetCloneFishObj.transform.localPosition.x,
                                FollowTargetCloneFishObj.transform.localPosition.y - 15,
                                FollowTargetCloneFishObj.transform.localPosition.z);
                        }
                    }

                    // Scale is applied last, after parenting and positioning.
                    FollowTargetCloneFishObj.GetComponent<Fish_40000106>().SetTargetFishScale();
                }
            }
            else
            {
                Trans_Aim.gameObject.SetActive(false);
                UITexture_Aim.gameObject.SetActive(false);
                Obj_ShotTarget.SetActive(false);
            }
            // Stored at the end so the code above still sees the previous target in
            // FollowTargetFish.
            FollowTargetFish = targetFish;
        }

        //能量炮激活标识
        public byte PowerFlag
        {
            get { return _PowerFlag; }
            // A value of 1 selects the B barrel sprites and the power-cannon icon sprite. Any
            // other value, including 2, selects the A sprites and leaves the icon sprite
            // untouched. Showing the icon is left to SetPower.
            set
            {
                _PowerFlag = value;
                if (_PowerFlag == 1)
                {
                    if (UISprite_GunTwo)
                    {
                        UISprite_GunTwo.spriteName = "UI_Gun_B1";
                    }
                    if (UISprite_GunThree)
                    {
                        UISprite_GunThree.spriteName = "UI_Gun_B2";
                    }
                    UISprite_Power.spriteName = "UI_Game_Nengliangpao";
                }
                else
                {
                    if (UISprite_GunTwo)
                    {
                        UISprite_GunTwo.spriteName = "UI_Gun_A1";
                    }
                    if (UISprite_GunThree)
                    {
                        UISprite_GunThree.spriteName = "UI_Gun_A2";
                    }
                }
            }
        }

        //设置是否启用能量炮
        public void SetPower(byte flag)
        {
            PowerFlag = flag;
            // Any non-zero flag shows the icon, so flag 2 shows it with whatever sprite it last
            // had.
            bool isActive = (flag != (byte)0);
            UISprite_Power.gameObject.SetActive(isActive);
        }

        //改变金额
        public void ChangeMoney(int money)
        {
            UserInfo.iMoney += money;
            // The amount is signed and the result is clamped at zero, so 50 money minus 80 leaves
            // 0, not -30.
            if (UserInfo.iMoney < 0)
            {
                UserInfo.iMoney = 0;
            }
            UpDateUserInfo();
        }

        //发射子弹
        public void ShotGun(bool isTwo, ushort bulletID, int gunLevel, float zRotation, bool JiQiRen, byte ChairID)
        {
            // Money is charged before the rate check, so a shot whose visuals are skipped still
            // costs gunLevel.
            ChangeMoney(-gunLevel);
            if (!IsMyGroup)
            {
                if (ShotIntervalTime > 0)
                {
                    return;
                }
                else
                {
                    // Other seats draw at most one shot per 0.04 s; the local seat is never
                    // limited here.
                    ShotIntervalTime = 0.04f;
                }
            }
            TweenPosition curTween = ChangeGunLevel(gunLevel, isTwo).GetComponent<TweenPosition>();
            Transform newBullet;
            if (isTwo)
            {
                // The bullet prefab follows PowerFlag: 1 is blue, 2 is red and anything else is
                // the default, each in a two- or three-barrel variant.
                if (PowerFlag == 1)
                {
                    newBullet = GamePoolManager_40000106.Instance.BulletSpawnPool.Spawn(GamePoolManager_40000106.Instance.Trans_BulletBlue_2);
                }
                else if (PowerFlag == 2)
                {
                    newBullet = GamePoolManager_40000106.Instance.BulletSpawnPool.Spawn(GamePoolManager_40000106.Instance.Trans_BulletRed_2);
                }
                else
                {
                    newBullet = GamePoolManager_40000106.Instance.BulletSpawnPool.Spawn(GamePoolManager_40000106.Instance.Trans_Bullet_2);
                }
                UISpriteAni_Boom.enabled = true;
                UISpriteAni_Boom.ResetToBeginning();
            }
            else
            {
                if (PowerFlag == 1)
                {
                    newBullet = GamePoolManager_40000106.Instance.BulletSpawnPool.Spawn(GamePoolManager_40000106.Instance.Trans_BulletBlue_3);
                }
                else if (PowerFlag == 2)
                {
                    newBullet = GamePoolManager_40000106.Instance.BulletSpawnPool.Spawn(GamePoolManager_40000106.Instance.Trans_BulletRed_3);
                }
                else
                {
                    newBullet = GamePoolManager_40000106.Instance.BulletSpawnPool.Spawn(GamePoolManager_40000106.Instance.Trans_Bullet_3);
                }
                UISpriteAni_Boom2.enabled = true;
                UISpriteAni_Boom2.ResetToBeginning();
            }
            // z is forced to 0 so the bullet sits on the UI plane whatever the launch point's
            // depth.
            newBullet.position = new Vector3(Trans_BulletPosition.position.x, Trans_BulletPosition.position.y, 0f);//炮台发射位置

            newBullet.eulerAngles = Trans_BulletPosition.eulerAngles;
            newBullet.localScale = Vector3.one;

            curTween.enabled = true;
            curTween.ResetToBeginning();
            curTween.PlayForward();

            Bullet_40000106 newBullet_Script = newBullet.GetComponent<Bullet_40000106>();

            // With a lock, Update already aims the gun, so the caller's zRotation is used only
            // without one.
            if (FollowTargetFish == null)
            {
                Parent_Gun.localEulerAngles = new Vector3(0, 0, zRotation);
            }


            // With a repeated ID, the new bullet is still initialised but stays untracked, and the
            // earlier entry keeps the key.
            if (!DicBullets.ContainsKey(bulletID))
            {
                DicBullets.Add(bulletID, newBullet_Script);
            }
            // The launch point is converted into the bullet pool's local space before it is handed
            // to the bullet.
            Vector3 localEndPos = GamePoolManager_40000106.Instance.BulletSpawnPool.transform.InverseTransformPoint(Trans_BulletPosition.position);
            newBullet_Script.InitData(FollowTargetFish,this, localEndPos, IsMyGroup, bulletID, PowerFlag, isTwo, JiQiRen, ChairID);


            //处理子弹不够的问题
            if (DicBullets.Count > GameManager_40000106.Instance.ConfigData.nBulletCountInSereen)
            {
                // Once the tracked count passes the configured limit, one random tracked bullet is
                // destroyed per shot, and it may be the one just fired.
                List<ushort> curList = new List<ushort>(DicBullets.Keys);
                ushort curKey = curList[Random.Range(0, curList.Count)];
                DicBullets[curKey].DestroyBullet();
            }
        }
    }
}
