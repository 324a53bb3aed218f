/*
 * Drives one seat's HUD: gun barrels and rotation, the lock-on panel, marker and aim trail, the
 * balance, experience, reward popups, stacked money effects, and bullet spawning. Init runs first
 * to hide everything and record the gun pivot. ShowUserInfo then binds a player and resets the
 * bullet table. Update keeps the gun turned toward the locked fish, tears the lock down when the
 * fish dies or can no longer be hit, and counts down the shot, reward and flash timers. Seats read
 * each other's FollowTargetFish through GameUIManager_40000100.PlayerGroups, so the local seat's
 * marker takes precedence on a shared fish.
 */
using UnityEngine;
using System.Collections;
using Game_Fish;
using System.Collections.Generic;

namespace Game_40000100
{
    public class UIPlayerGroup_40000100 : MonoBehaviour
    {
        public GameObject Obj_ShotTarget;//射击方向物体
        public GameObject Obj_BigMoneyReward;
        public GameObject Obj_SmallMoneyReward;
        public GameObject Obj_EXPLevelGroup;
        public GameObject Obj_UpEXPLevelAni;
        public Transform Parent_Gun;
        public Transform Trans_BulletPosition;
        public Transform Trans_Center;
        public GameObject[] Obj_GunTwos; //2管炮
        public GameObject[] Obj_GunThrees;//3管炮
        public GameObject[] Obj_PaoZhuos;
        public GameObject[] Obj_Effect_Flashs;
        public UISpriteAnimation UISpriteAni_Boom;
        public UISlider UISlider_Exp;
        public UILabel UILbl_ExpLevel;
        public UILabel UILbl_ExpLevelPercent;
        public Transform Trans_Aim; //瞄准框
        public UILabel UILbl_GunLevel;//炮等级
        public UILabel UILbl_NickName;//昵称
        public UILabel UILbl_LeftBullet;//当前剩余金额
        public UILabel UILbl_SmallMoneyReward;//小奖
        public UILabel UILbl_BigMoneyReward;//大奖
        public UILabel UILbl_Aim;//射击方向
        public UITexture UITexture_Aim;//射击轨迹
        public UISprite UISprite_Power;//炮的威力
        public SUserBaseInfo UserInfo;
        public UIButton UIBtn_Minus;
        public UIButton UIBtn_Add;
        [HideInInspector]
        public bool IsMyGroup = false;//是否是自己的组
        [HideInInspector]
        public Fish_40000100 FollowTargetFish;//跟踪的目标
        GameObject FollowTargetCloneFishObj;//复制一个鱼来显示在UI用的。
        public Transform[] Parent_MoneyAnimations;
        [HideInInspector]
        public GameObject[] MoneyAnimations;
        /// <summary>
        /// Seconds left before both reward popups are hidden. ShowMoneyRewardEffect sets it to 5.
        /// </summary>
        float MoneyRewardTime = 0;
        /// <summary>
        /// Seconds left for the flash effect. ShowUserInfo sets it to 10 for the local player, and
        /// Update hides every flash object when it runs out.
        /// </summary>
        float MyFlashEffectTime = 0;
        /// <summary>
        /// Flipped on every AddMoneyAnimation call, so consecutive money effects alternate between
        /// the red and green box.
        /// </summary>
        bool IsMoneyRed = false;
        byte _PowerFlag = 0;
        /// <summary>
        /// Seats with Direction 2 or less use a different angle formula in SetParentGunEulerAngle.
        /// </summary>
        public int Direction;//方位
        /// <summary>
        /// This is the gun pivot in Parent_FirstUI space. Init computes it once and it serves as
        /// the origin for aiming.
        /// </summary>
        public Vector3 LocalTransCenterPos = Vector3.zero;//相对局部位置。
        /// <summary>
        /// Throttle timer for other seats' shots. ShotGun sets it to 0.04 s and drops shots that
        /// arrive before it has run down.
        /// </summary>
        float ShotIntervalTime = 0;
        [HideInInspector]
        public Dictionary<ushort, Bullet_40000100> DicBullets = new Dictionary<ushort, Bullet_40000100>(); //当前所射出的子弹集合
        [HideInInspector]
        public int HelJiQiRen_ID;//机器人座位ID
        void Start()
        {

        }
        public void Init()
        {
            HideAllUI();
            this.gameObject.SetActive(false);
            MoneyAnimations = new GameObject[5];
            // The pivot is taken in the same space fish positions are read in, so aiming needs no
            // further conversion of the pivot.
            LocalTransCenterPos = GameUIManager_40000100.Instance.Parent_FirstUI.InverseTransformPoint(Parent_Gun.position);
        }
        void HideAllUI()
        {
            UISpriteAni_Boom.enabled = false;
            UISprite_Power.gameObject.SetActive(false);
            Obj_ShotTarget.SetActive(false);
            UITexture_Aim.gameObject.SetActive(false);
            Trans_Aim.gameObject.SetActive(false);
            Obj_BigMoneyReward.SetActive(false);
            Obj_SmallMoneyReward.SetActive(false);
            Obj_EXPLevelGroup.SetActive(false);
            for (int i = 0; i < Obj_GunTwos.Length; i++)
            {
                Obj_GunTwos[i].SetActive(false);
            }
            for (int i = 0; i < Obj_GunThrees.Length; i++)
            {
                Obj_GunThrees[i].SetActive(false);
            }
            for (int i = 0; i < Obj_PaoZhuos.Length; i++)
            {
                Obj_PaoZhuos[i].SetActive(false);
            }
            for (int i = 0; i < Obj_Effect_Flashs.Length; i++)
            {
                Obj_Effect_Flashs[i].SetActive(false);
            }
            // EventDelegate.Set replaces any existing handler, so calling HideAllUI again does not
            // stack click callbacks.
            if (UIBtn_Minus != null)
            {
                this.UIBtn_Minus.gameObject.SetActive(false);
                EventDelegate.Set(UIBtn_Minus.onClick, OnBtnMinusGunLevelPress);
            }
            if (UIBtn_Add != null)
            {
                this.UIBtn_Add.gameObject.SetActive(false);
                EventDelegate.Set(UIBtn_Add.onClick, OnBtnAddGunLevelPress);
            }
        }
        void OnBtnMinusGunLevelPress()
        {
            GameUIManager_40000100.Instance.ChangeGunLevel(false);
        }
        void OnBtnAddGunLevelPress()
        {
            GameUIManager_40000100.Instance.ChangeGunLevel(true);
        }
        /// <summary>
        /// 设备玩家信息
        /// </summary>
        /// <param name="userInfo"></param>
        /// <param name="isMy">是否是我自己的玩家信息</param>
        public void ShowUserInfo(SUserBaseInfo userInfo, bool isMy)
        {
            HideAllUI();
            UserInfo = userInfo;
            // A fresh table drops references to the previous occupant's bullets. The bullet
            // objects themselves are not touched here.
            DicBullets = new Dictionary<ushort, Bullet_40000100>();
            int gunLevel = GameUIManager_40000100.Instance.GetGunLevelByVIPLevel(UserInfo.iVipLevel);
            Obj_PaoZhuos[5].SetActive(true);
            // Gun level and barrel count come from the first entry of the config lists, and only
            // once the config has arrived. A count of 2 shows the two-barrel gun; any other value
            // shows the three-barrel one.
            if (GameManager_40000100.Instance.HasReceiveConfigData)
            {
                UILbl_GunLevel.text =GameManager_40000100.Instance.ConfigData.nCannonLevelValList[0].ToString();
                int gunGunCount = GameManager_40000100.Instance.ConfigData.nCannonShowNumList[0];
                if (gunGunCount == 2)
                    Obj_GunTwos[5].SetActive(true);
                else
                    Obj_GunThrees[5].SetActive(true);
                ShowExpInfo();
            }
            UILbl_LeftBullet.text = userInfo.iMoney.ToString();
            UILbl_NickName.text = userInfo.szNickName;
            PowerFlag = 0;
            MyFlashEffectTime = 0;
            IsMyGroup = false;
            // Only the local player gets the flash, the green aim graphics and the level buttons.
            // Its seat label is zero-padded, so station 2 shows "03" rather than "3".
            if (isMy)
            {
                MyFlashEffectTime = 10;
                IsMyGroup = true;
                Obj_Effect_Flashs[5].SetActive(true);
                Trans_Aim.GetComponent<UISprite>().spriteName = "Aim_Green";
                UITexture_Aim.mainTexture = GameUIManager_40000100.Instance.Texture_AimGreen;
                UILbl_Aim.text = "0" + (UserInfo.iDeskStation + 1);
                UIBtn_Minus.gameObject.SetActive(true);
                UIBtn_Add.gameObject.SetActive(true);
            }
            else
            {
                UILbl_Aim.text = (UserInfo.iDeskStation + 1).ToString();
                UITexture_Aim.mainTexture = GameUIManager_40000100.Instance.Texture_AimBlue;
                Trans_Aim.GetComponent<UISprite>().spriteName = "Aim_Blue";
            }
        }
        public void ShowExpInfo()
        {
            int maxExpVal = -1;
            // A linear search finds the level entry. If none matches, or its maximum is zero or
            // less, nothing is updated, which also avoids dividing by zero.
            for (int i = 0; i < HallManager.LevelItemList.Count; i++)
            {
                if (HallManager.LevelItemList[i].iLevel == UserInfo.iGameLevel)
                {
                    maxExpVal = HallManager.LevelItemList[i].iMaxExpVal;
                    break;
                }
            }
            if (maxExpVal > 0)
            {
                if (!Obj_EXPLevelGroup.activeInHierarchy)
                {
                    Obj_EXPLevelGroup.SetActive(true);
                }
                UILbl_ExpLevel.text = UserInfo.iGameLevel.ToString();
                // For example, 250 experience out of a 1000 maximum puts the slider at 0.25 and
                // the label at "25.00%".
                float tempPercent = UserInfo.iExperience / (float)maxExpVal;
                UILbl_ExpLevelPercent.text = (tempPercent * 100).ToString("F2") + "%";
                UISlider_Exp.value = tempPercent;
            }
        }
        /// <summary>
        /// This coroutine must be started with StartCoroutine. The new level and experience are
        /// stored first, and the display is refreshed only after the optional 2 s level-up
        /// animation.
        /// </summary>
        public IEnumerator UpdateExpLevel(MSG_GR_UpdateLevel updateLevelMsg)
        {
            UserInfo.iGameLevel = updateLevelMsg.ilevelVal;
            UserInfo.iExperience = updateLevelMsg.iExpValCount;
            if (updateLevelMsg.iUpgrade > 0)
            {
                Obj_UpEXPLevelAni.SetActive(true);
                Obj_UpEXPLevelAni.GetComponent<UISpriteAnimation>().ResetToBeginning();
                yield return new WaitForSeconds(2);
                Obj_UpEXPLevelAni.SetActive(false);
            }
            ShowExpInfo();
        }
        /// <summary>
        /// 设置炮的旋转角度
        /// </summary>
        void SetParentGunEulerAngle()
        {
            // Fish and pivot are both taken in Parent_FirstUI space, and the pivot's z is replaced
            // with the fish's, so the direction lies in the UI plane. FollowTargetFish must be set
            // before this is called.
            Vector3 fishLocalPos = GameUIManager_40000100.Instance.Parent_FirstUI.InverseTransformPoint(FollowTargetFish.transform.position);
            Vector3 direction2 = (fishLocalPos - new Vector3(LocalTransCenterPos.x, LocalTransCenterPos.y, fishLocalPos.z)).normalized;
            // Vector3.Angle is unsigned, from 0 to 180 measured from the right axis. A fish
            // straight above the pivot gives 90, which means a rotation of 0 on every seat. A fish
            // straight to the right gives 0, which turns the gun to -90 for Direction 2 or less
            // and to 90 otherwise.
            float angle = Vector3.Angle(direction2, Vector3.right);
            if (Direction <= 2)
            {
                Parent_Gun.localEulerAngles = new Vector3(0, 0, angle - 90);
            }
            else
            {
                Parent_Gun.localEulerAngles = new Vector3(0, 0, 90 - angle);
            }
        }
        void Update()
        {
            if (FollowTargetFish != null && !FollowTargetFish.IsDead && FollowTargetFish.IsCanHit)
            {
                // A lock set while the fish could not be hit has no clone yet. It is completed
                // here once the fish becomes hittable, and retried every frame if creating the
                // clone fails.
                if (FollowTargetCloneFishObj == null)
                {
                    SetLockFish(FollowTargetFish);
                }

                SetParentGunEulerAngle();
                Vector3 fishPos = FollowTargetFish.GetFishLocalPosition();
                Vector3 gunPos = GameUIManager_40000100.Instance.Parent_FirstUI.InverseTransformPoint(this.Parent_Gun.position);
                gunPos = new Vector3(gunPos.x, gunPos.y, fishPos.z);
                // The aim trail width is snapped to whole 52-unit segments after skipping the
                // first 25 units and one more segment. For example, a distance of 300 gives 275/52
                // - 1 = 4 segments, or 208 units wide. Any distance under 129 gives 0.
                int distance = (int)(fishPos - gunPos).magnitude;
                int widht = (distance - 25) / 52 - 1;
                if (widht > 0)
                {
                    UITexture_Aim.width = widht * 52;
                }
                else
                {
                    UITexture_Aim.width = 0;
                }
                // The marker follows the real fish's world position, not the clone shown in the
                // panel.
                Trans_Aim.position = FollowTargetFish.transform.position;
            }
            else
            {
                // Teardown runs only when a clone exists. A pending lock on a fish that cannot be
                // hit yet therefore stays stored until the fish becomes hittable or SetLockFish
                // replaces it.
                if (FollowTargetCloneFishObj != null)
                {
                    Destroy(FollowTargetCloneFishObj);
                    Trans_Aim.gameObject.SetActive(false);
                    UITexture_Aim.gameObject.SetActive(false);
                    Obj_ShotTarget.SetActive(false);
                    
                    // When the local seat drops its lock, other seats' markers on the same fish,
                    // which were hidden while the local lock was active, are shown again.
                    if (IsMyGroup && FollowTargetFish != null)
                    {
                        for (int j = 0; j < GameUIManager_40000100.Instance.PlayerGroups.Length; j++)
                        {
                            if (!GameUIManager_40000100.Instance.PlayerGroups[j].IsMyGroup && (FollowTargetFish.Equals(GameUIManager_40000100.Instance.PlayerGroups[j].FollowTargetFish)))
                            {
                                GameUIManager_40000100.Instance.PlayerGroups[j].Trans_Aim.gameObject.SetActive(true);
                            }
                        }
                    }
                    FollowTargetFish = null;
                }
            }
            //射击间隔时间大于0则减等。
            if (ShotIntervalTime > 0)
            {
                ShotIntervalTime -= Time.deltaTime;
            }
            if (MoneyRewardTime > 0)
            {
                MoneyRewardTime -= Time.deltaTime;
                // Both popups hide together when the 5 s timer crosses zero.
                if (MoneyRewardTime <= 0)
                {
                    Obj_SmallMoneyReward.SetActive(false);
                    Obj_BigMoneyReward.SetActive(false);
                }
            }
            if (MyFlashEffectTime > 0)
            {
                MyFlashEffectTime -= Time.deltaTime;
                if (MyFlashEffectTime <= 0)
                {
                    for (int i = 0; i < Obj_Effect_Flashs.Length; i++)
                    {
                        Obj_Effect_Flashs[i].SetActive(false);
                    }
                }
            }
        }
        /// <summary>
        /// 显示金额增减动画
        /// </summary>
        /// <param name="totalMoney"></param>
        /// <param name="isBig"></param>
        public void ShowMoneyRewardEffect(int totalMoney, bool isBig)
        {
            // Only one of the two popups is visible at a time, and each call restarts the 5 s
            // timer.
            if (isBig)
            {
                Obj_SmallMoneyReward.SetActive(false);
                Obj_BigMoneyReward.SetActive(true);
                UILbl_BigMoneyReward.text =totalMoney.ToString();
            }
            else
            {
                Obj_SmallMoneyReward.SetActive(true);
                Obj_BigMoneyReward.SetActive(false);
                UILbl_SmallMoneyReward.text = totalMoney.ToString();
            }
            MoneyRewardTime = 5f;
        }
        public void AddMoneyAnimation(int totalMoney,int rateNum, bool isUp)
        {
            // The oldest of the three effects is destroyed before the others shift.
            // Parent_MoneyAnimations needs at least three entries for the placement loop below.
            if (MoneyAnimations[2] != null)
            {
                Destroy(MoneyAnimations[2]);
            }
            //移动
            for (byte i = 2; i >= 1; i--)
            {
                // Because the loop counter is a byte, the loop ends after i = 1: slot 2 receives
                // slot 1 and slot 1 receives slot 0.
                MoneyAnimations[i] = MoneyAnimations[i - 1];
            }
            GameObject tempObj;
            if (isUp)
            {
                tempObj = Instantiate(GameUIManager_40000100.Instance.Pre_MoneyAniUp) as GameObject;
            }
            else
            {
                tempObj = Instantiate(GameUIManager_40000100.Instance.Pre_MoneyAniDown) as GameObject;
            }
            MoneyAnimations[0] = tempObj;
            for (byte i = 0; i < 3; i++)
            {
                if (MoneyAnimations[i] != null)
                {
                    // Each effect is reparented to its slot's anchor with its local position,
                    // rotation and scale reset.
                    MoneyAnimations[i].transform.parent = Parent_MoneyAnimations[i];
                    MoneyAnimations[i].transform.localPosition = Vector3.zero;
                    MoneyAnimations[i].transform.localEulerAngles = Vector3.zero;
                    MoneyAnimations[i].transform.localScale = Vector3.one;
                }
            }
            // The flag is flipped before it is used, so the first effect after start gets the red
            // box.
            IsMoneyRed = !IsMoneyRed;
            tempObj.GetComponent<UIMoneyEffect_40000100>().InitData(totalMoney, rateNum, IsMoneyRed, isUp);
        }
        /// <summary>
        /// 改变当前炮等级
        /// </summary>
        /// <param name="bulletLevel"></param>
        /// <param name="isTwo"></param>
        /// <returns></returns>
        public GameObject ChangeGunLevel(int bulletLevel, bool isTwo)
        {
            // Element 5 of each barrel array is the one toggled. ShotGun plays the returned
            // object's TweenPosition on every shot.
            UILbl_GunLevel.text = bulletLevel.ToString();
            int index = GameUIManager_40000100.Instance.GetGunLevelByVIPLevel(UserInfo.iVipLevel);
            if (isTwo)
            {
                Obj_GunTwos[5].SetActive(true);
                Obj_GunThrees[5].SetActive(false);
                return Obj_GunTwos[5];
            }
            else
            {
                Obj_GunThrees[5].SetActive(true);
                Obj_GunTwos[5].SetActive(false);
                return Obj_GunThrees[5];
            }
        }
        /// <summary>
        /// 锁定鱼
        /// </summary>
        /// <param name="targetFish"></param>
        public void SetLockFish(Fish_40000100 targetFish)
        {
            // The previous clone is destroyed first, whatever the new target is.
            if (FollowTargetCloneFishObj != null)
            {
                Destroy(FollowTargetCloneFishObj);
            }
            // A target that cannot be hit is stored without a clone or markers, and Update
            // finishes the lock when the fish becomes hittable.
            if (targetFish != null && !targetFish.IsCanHit)
            {
                FollowTargetFish = targetFish;
                return;
            }
            // Before switching, the local seat restores other seats' markers on the fish it is
            // leaving.
            if (IsMyGroup && FollowTargetFish != null)
            {
                for (int j = 0; j < GameUIManager_40000100.Instance.PlayerGroups.Length; j++)
                {
                    if (FollowTargetFish.Equals(GameUIManager_40000100.Instance.PlayerGroups[j].FollowTargetFish)&&!GameUIManager_40000100.Instance.PlayerGroups[j].IsMyGroup)
                    {
                        GameUIManager_40000100.Instance.PlayerGroups[j].Trans_Aim.gameObject.SetActive(true);
                    }
                }
            }
            if (targetFish != null)
            {
                // The clone is a second fish built from the target's data and path, and it is
                // shown in the lock-on panel rather than on the field.
                FollowTargetCloneFishObj = GameUIManager_40000100.Instance.CreateFish(targetFish.FishData, targetFish.FishPointList, 215, false, false);
                if (FollowTargetCloneFishObj != null)
                {
                    Obj_ShotTarget.SetActive(true);
                    Trans_Aim.gameObject.SetActive(true);
                    UITexture_Aim.gameObject.SetActive(true);
                    // On the local seat, other seats' markers on the same fish are hidden. On any
                    // other seat, that seat's own marker is hidden if the local seat already
                    // follows this fish.
                    if (IsMyGroup)
                    {
                        for (int j = 0; j < GameUIManager_40000100.Instance.PlayerGroups.Length; j++)
                        {
                            if (targetFish.Equals(GameUIManager_40000100.Instance.PlayerGroups[j].FollowTargetFish)&&!GameUIManager_40000100.Instance.PlayerGroups[j].IsMyGroup )
                            {
                                GameUIManager_40000100.Instance.PlayerGroups[j].Trans_Aim.gameObject.SetActive(false);
                            }
                        }
                    }
                    else if (targetFish.Equals(GameUIManager_40000100.Instance.MyPlayerGroup.FollowTargetFish))
                    {
                        Trans_Aim.gameObject.SetActive(false);
                    }
                    //清除ojb上碰撞器
                    FollowTargetCloneFishObj.collider.enabled = false;
                    FollowTargetCloneFishObj.GetComponent<Fish_40000100>().MyChildObj.SetActive(true);
                    FollowTargetCloneFishObj.GetComponent<Fish_40000100>().enabled = false;
                    //设置层级
                    FollowTargetCloneFishObj.transform.parent = Obj_ShotTarget.transform;
                    FollowTargetCloneFishObj.transform.localPosition = Vector3.zero;
                    FollowTargetCloneFishObj.transform.localEulerAngles = new Vector3(-90, 90, 0);
                    FollowTargetCloneFishObj.GetComponent<Fish_40000100>().SetTargetFishScale();
                }
            }
            else
            {
                Trans_Aim.gameObject.SetActive(false);
                UITexture_Aim.gameObject.SetActive(false);
                Obj_ShotTarget.SetActive(false);
            }
            // The target is stored last, so the restore step above still sees the old target.
            FollowTargetFish = targetFish;
        }
        /// <summary>
        /// Values 1 and 2 select the power sprite here and the matching bullet prefabs in ShotGun.
        /// Any other value leaves the sprite name as it was.
        /// </summary>
        private byte PowerFlag
        {
            get
            {
                return _PowerFlag;
            }
            set
            {
                _PowerFlag = value;
                if (_PowerFlag == 1)
                {
                    UISprite_Power.spriteName = "UI_Game_Nengliangpao";
                }
                else if (_PowerFlag == 2)
                {
                    UISprite_Power.spriteName = "Icon_Zhonglipao";
                }
            
            }
        }
        /// <summary>
        /// Flag 0 hides the power icon, and any other value shows it.
        /// </summary>
        public void SetPower(byte flag)
        {
            PowerFlag = flag;
            bool bl = true;
            if (flag == 0)
            {
                bl = false;
            }
            UISprite_Power.gameObject.SetActive(bl);
        }
        public void ChangeMoney(int money)
        {
            // The balance is clamped at zero. For the local seat, the settlement listener receives
            // the new value if one is subscribed.
            UserInfo.iMoney += money;
            if (UserInfo.iMoney < 0)
            {
                UserInfo.iMoney = 0;
            }
            if (IsMyGroup)
            {
                if (UISettlement.ReSetMyMoney != null)
                {
                    UISettlement.ReSetMyMoney(UserInfo.iMoney);
                }
            }
            UILbl_LeftBullet.text = UserInfo.iMoney.ToString();
        }
        /// <summary>
        /// 射击
        /// </summary>
        /// <param name="isTwo"></param>
        /// <param name="bulletID"></param>
        /// <param name="gunLevel"></param>
        /// <param name="zRotation"></param>
        /// <param name="JiQiRen"></param>
        /// <param name="ChairID"></param>
        public void ShotGun(bool isTwo,ushort bulletID,int gunLevel,float zRotation, bool JiQiRen, byte ChairID)
        {
            // The cost is deducted before the throttle check, so a shot on another seat that is
            // dropped by the 0.04 s interval still lowers its displayed balance.
            ChangeMoney(-gunLevel);
            if (!this.IsMyGroup)
            {
                if (ShotIntervalTime > 0)
                {
                    return;
                }
                ShotIntervalTime = 0.04f;
            }
            Transform bullet;
            TweenPosition GunTweenPos = ChangeGunLevel(gunLevel, isTwo).GetComponent<TweenPosition>();
            // With a valid lock the gun aims at the fish and the zRotation argument is ignored.
            if (FollowTargetFish != null && !FollowTargetFish.IsDead && FollowTargetFish.IsCanHit)
            {
                SetParentGunEulerAngle();
            }
            else
            {
                Parent_Gun.localEulerAngles = new Vector3(0, 0, zRotation);
            }
          
            // The bullet prefab is chosen from barrel count and power flag, six combinations in
            // all, and spawned from the shared bullet pool.
            if (isTwo)
            {
                if (PowerFlag == 1)
                {
                    bullet = GamePoolManager_40000100.Instance.BulletSpawnPool.Spawn(GamePoolManager_40000100.Instance.Trans_BulletBlue_2);
                }
                else if (PowerFlag == 2)
                {
                    bullet = GamePoolManager_40000100.Instance.BulletSpawnPool.Spawn(GamePoolManager_40000100.Instance.Trans_BulletRed_2);
                }
                else
                {
                    bullet = GamePoolManager_40000100.Instance.BulletSpawnPool.Spawn(GamePoolManager_40000100.Instance.Trans_Bullet_2);
                }
                
                
            }
            else
            {
                if (PowerFlag == 1)
                {
                    bullet = GamePoolManager_40000100.Instance.BulletSpawnPool.Spawn(GamePoolManager_40000100.Instance.Trans_BulletBlue_3);
                }
                else if (PowerFlag == 2)
                {
                    bullet = GamePoolManager_40000100.Instance.BulletSpawnPool.Spawn(GamePoolManager_40000100.Instance.Trans_BulletRed_3);
                }
                else
                {
                    bullet = GamePoolManager_40000100.Instance.BulletSpawnPool.Spawn(GamePoolManager_40000100.Instance.Trans_Bullet_3);
                }
            }
            // z is forced to 0, so every bullet starts in the same plane.
            bullet.position = new Vector3(Trans_BulletPosition.position.x, Trans_BulletPosition.position.y, 0);
            bullet.eulerAngles = Trans_BulletPosition.eulerAngles;
            bullet.localScale = Vector3.one;
            GunTweenPos.enabled = true;
            GunTweenPos.ResetToBeginning();
            GunTweenPos.PlayForward();
            UISpriteAni_Boom.enabled = true;
            UISpriteAni_Boom.ResetToBeginning();
            Bullet_40000100 tempCloneBullet = bullet.GetComponent<Bullet_40000100>();
            // A repeated bulletID keeps the first bullet in the table, but the new bullet is still
            // initialized.
            if (!DicBullets.ContainsKey(bulletID))
            {
                DicBullets.Add(bulletID, tempCloneBullet);
            }
            // The start point is passed in the bullet pool's local space.
            Vector3 localPos = GamePoolManager_40000100.Instance.BulletSpawnPool.transform.InverseTransformPoint(Trans_BulletPosition.position);
            tempCloneBullet.InitData(FollowTargetFish, this, localPos, IsMyGroup, bulletID, PowerFlag, isTwo, JiQiRen, ChairID);
            // When more bullets are tracked than the configured on-screen limit, one tracked
            // bullet is picked at random, possibly the one just fired, and told to destroy itself.
            if (DicBullets.Count > GameManager_40000100.Instance.ConfigData.nBulletCountInSereen)
            {
                List<ushort> tempKeys = new List<ushort>(DicBullets.Keys);
                ushort randomKey = tempKeys[UnityEngine.Random.Range(0, tempKeys.Count)];
                DicBullets[randomKey].DestroyBullet();
            }
        }
    }
}
