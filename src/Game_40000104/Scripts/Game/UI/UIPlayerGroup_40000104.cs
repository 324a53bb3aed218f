/*
 * Runs one player's seat panel at the fishing table. It shows the player's name, coin balance, gun
 * barrels and multiplier, a lock-on marker that follows a targeted fish, coin reward popups and
 * the LongXiaoJiuTian capture sequence. Every frame Update aims the gun at FollowTargetFish, sizes
 * the aim texture and counts down the shot, reward and flash timers. ShotGun spends coins through
 * ChangeMoney and spawns a pooled bullet chosen by barrel count and PowerFlag, then records it in
 * DicBullets. A LongXiaoJiuTian session starts in StartLongXiaoJiuTian and takes one
 * SetLongXiaoJiuTian call per capture message; its coroutines pay out coin deltas and end it
 * through StopLongXiaoJiuTian or an 18-second timeout.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LuaFramework;
using System;



namespace Game_40000104
{
    /// <summary>
    /// One instance exists per seat. The instances read and toggle each other's Trans_Aim through
    /// GameUIManager_40000104.Instance.PlayerGroups, so that only one aim marker shows on a fish
    /// that both the local player and another player have locked.
    /// </summary>
    public class UIPlayerGroup_40000104 : MonoBehaviour
    {
        /// <summary>
        /// 屏幕两边的光效
        /// </summary>
        public GameObject Effect_Flash;
        /// <summary>
        /// 二档炮台
        /// </summary>
        public GameObject Obj_Gun_Two;
        /// <summary>
        /// 三档炮台
        /// </summary>
        public GameObject Obj_Gun_Three;
        /// <summary>
        /// 自动锁定的鱼对象
        /// </summary>
        public GameObject Obj_ShotTarget;
        /// <summary>
        /// 获得大量金币的对象
        /// </summary>
        public GameObject Obj_BigMoneyReward;
        /// <summary>
        /// 获得少量金币的对象
        /// </summary>
        public GameObject Obj_SmallMoneyReward;
        /// <summary>
        /// 经验等级
        /// </summary>
        public GameObject Obj_EXPLevelGroup;
        /// <summary>
        /// 经验上涨 UP箭头
        /// </summary>
        public GameObject Obj_UpEXPLevelAni;
        /// <summary>
        /// 炮台的父类过度效果
        /// </summary>
        public Transform Parent_Gun;
        /// <summary>
        /// 子弹生成的位置
        /// </summary>
        public Transform Trans_BulletPosition;
        /// <summary>
        /// 瞄准的位置对象
        /// </summary>
        public Transform Trans_Center;
        /// <summary>
        /// 子弹碰撞动画对象
        /// </summary>
        public UISpriteAnimation UISpriteAni_Boom;
        /// <summary>
        /// 用于微调经验条
        /// </summary>
        public UISlider UISlider_Exp;
        /// <summary>
        /// 当前的经验等级
        /// </summary>
        public UILabel UILbl_ExpLevel;
        /// <summary>
        /// 经验等级百分比
        /// </summary>
        public UILabel UILbl_ExpLevelPercent;
        /// <summary>
        /// 锁定鱼对象的父类
        /// </summary>
        public Transform Trans_Aim;
        /// <summary>
        /// 炮的倍数
        /// </summary>
        public UILabel UILbl_GunLevel;
        /// <summary>
        /// 名字
        /// </summary>
        public UILabel UILbl_NickName;
        /// <summary>
        /// 剩余的金币
        /// </summary>
        public UILabel UILbl_LeftBullet;
        /// <summary>
        /// 小量的金币奖励
        /// </summary>
        public UILabel UILbl_SmallMoneyReward;
        /// <summary>
        /// 大量的金币奖励
        /// </summary>
        public UILabel UILbl_BigMoneyReward;
        /// <summary>
        /// aim的编号
        /// </summary>
        public UILabel UILbl_Aim;
        /// <summary>
        /// 双管炮除掉能量子弹外的其他类型的炮的数组
        /// </summary>
        public UISprite[] UISprite_GunTwo;
        /// <summary>
        /// 三管炮除掉能量子弹外的其他类型的炮的数组
        /// </summary>
        public UISprite[] UISprite_GunThree;
        /// <summary>
        /// 瞄准标志
        /// </summary>
        public UITexture UITexture_Aim;
        /// <summary>
        /// 能量子弹状态
        /// </summary>
        public UISprite UISprite_Power;
        /// <summary>
        /// 各玩家的数据
        /// </summary>
        public SUserBaseInfo UserInfo;
        /// <summary>
        /// 是不是自己的信息组
        /// </summary>
        [HideInInspector]
        public bool IsMyGroup;
        /// <summary>
        /// 追踪的鱼的对象
        /// </summary>
        [HideInInspector]
        public Fish_40000104 FollowTargetFish;
        /// <summary>
        /// A non-interactive copy of the locked fish, shown inside Obj_ShotTarget for the fish
        /// kinds that have no lock-card sprite. While it is non-null, Update treats the lock
        /// display as built; when it becomes null, Update rebuilds the display through SetLockFish.
        /// </summary>
        private GameObject FollowTargetCloneFishObj;
        /// <summary>
        /// 金币动画的父级数组
        /// </summary>
        public Transform[] Parent_MoneyAnimations;
        /// <summary>
        /// 金币动画的数组
        /// </summary>
        [HideInInspector]
        public GameObject[] MoneyAnimations;
        /// <summary>
        /// 金币显示的时间
        /// </summary>
        private float MoneyRewardTime;
        /// <summary>
        /// 闪光的时间
        /// </summary>
        private float MyFlashEffectTime;
        /// <summary>
        /// Flipped on every AddMoneyAnimation call and passed to the new effect, so consecutive
        /// coin animations alternate their flag (true, false, true, ...).
        /// </summary>
        private bool IsMoneyRed;
        /// <summary>
        /// 子弹的类型
        /// </summary>
        private byte _PowerFlag;
        /// <summary>
        /// 方向
        /// </summary>
        public int Direction;
        /// <summary>
        /// 瞄准中心点的位置
        /// </summary>
        public Vector3 LocalTransCenterPos;
        /// <summary>
        /// 射击的间隔时间
        /// </summary>
        private float ShotIntervalTime;
        /// <summary>
        /// 锁定的目标鱼
        /// </summary>
        private UISprite LockFish_card;

        /// <summary>
        /// 背景框
        /// </summary>
        public GameObject LongXiaoJiutian_bg;
        /// <summary>
        /// 龙啸九天类型。
        /// </summary>
        public GameObject LongXiaoJiutian_;
        /// <summary>
        /// 小龙啸九天的父级
        /// </summary>
        private GameObject Parent_LongXiaoJiuTianBig;

        /// <summary>
        /// The live instance of GameUIManager's LongXiaoJiutian template for the current session,
        /// parented under Parent_LongXiaoJiuTianBig; StartLongXiaoJiuTian replaces it, and
        /// StopLongXiaoJiuTian and OnDisable destroy it.
        /// </summary>
        [HideInInspector]
        public GameObject LongXiaoJiutian;
        /// <summary>
        /// 龙啸九天
        /// </summary>
        public UILabel LongXiaoJiutian_Label;
        /// <summary>
        /// 文字显示背景框特效
        /// </summary>
        public UISpriteAnimation LongXiaoJiutian_Texiao;
        /// <summary>
        /// 龙啸九天获得特效
        /// </summary>
        public UISpriteAnimation LongXiaoJiutian_Texiao_2;
        /// <summary>
        /// True from a successful StartLongXiaoJiuTian until StopLongXiaoJiuTian or OnDisable. It
        /// guards the cleanup so that repeated stop calls from several waifortiems coroutines or
        /// the timeout do their work only once.
        /// </summary>
        private bool IsLongXiaoJiuTian;
        /// <summary>
        /// 小龙啸九天的龙啸九天时间。
        /// </summary>
        private float LXJT_time = 0f;
        /// <summary>
        /// 是否接收到最后一条消息
        /// </summary>
        private bool EndCatchFish = false;
        /// <summary>
        /// 龙啸九天的初始位置
        /// </summary>
        public Vector3 LongXiaoJiutian_vector;

        /// <summary>
        /// 奖金赛UI
        /// </summary>
        public GameObject JDSH_Object;
        /// <summary>
        /// 捕获的现金数
        /// </summary>
        public UILabel GetMoney;
        /// <summary>
        /// 炮的等级
        /// </summary>
        private int byCannonLevelIndex;
        /// <summary>
        /// 右侧炮台
        /// </summary>
        public ChangeGunShoot rightbutton;
        /// <summary>
        /// 左侧炮台
        /// </summary>
        public ChangeGunShoot leftbutton;
        /// <summary>
        ///  机器人ID
        /// </summary>
        [HideInInspector]
        public int HelJiQiRen_ID;
        /// <summary>
        /// 倍率
        /// </summary>
        int BackBeiShu;
        /// <summary>
        /// 返回的金币数
        /// </summary>
        private int BacktureMoney;

        /// <summary>
        /// Bullets fired from this seat, keyed by the bullet ID passed to ShotGun. ShowUserInfo
        /// replaces the dictionary with a new empty one, which drops the old references without
        /// destroying the bullets. ShotGun culls a random entry when the count exceeds the
        /// configured on-screen limit.
        /// </summary>
        [HideInInspector]
        public Dictionary<ushort, Bullet_40000104> DicBullets = new Dictionary<ushort, Bullet_40000104>();
        /// <summary>
        /// 龙啸九天生成的临时鱼
        /// </summary>
        private List<GameObject> LongXiaoJiutian_subFish = new List<GameObject>();
        [HideInInspector]
        public bool IsCanShuaXinGold = true;

        void Start()
        {
            // Caches the first child of Obj_ShotTarget as the sprite whose name SetLockFish
            // switches to show the locked fish's card.
            LockFish_card = Obj_ShotTarget.transform.GetChild(0).GetComponent<UISprite>();
            // Records the world position of the LongXiaoJiutian_ marker; capture bullets in
            // SetLongXiaoJiuTian are launched from this point.
            LongXiaoJiutian_vector = LongXiaoJiutian_.transform.position;

            // Clones the marker as a sibling with the same local position and scale. The clone
            // serves as the container that each session's LongXiaoJiutian instance is parented
            // under, so hiding the container hides the whole effect.
            Parent_LongXiaoJiuTianBig = Instantiate(LongXiaoJiutian_) as GameObject;
            Parent_LongXiaoJiuTianBig.transform.parent = LongXiaoJiutian_.transform.parent;
            Parent_LongXiaoJiuTianBig.transform.localPosition = LongXiaoJiutian_.transform.localPosition;
            Parent_LongXiaoJiuTianBig.transform.localScale = LongXiaoJiutian_.transform.localScale;
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public void Init()
        {
            // Starts the seat hidden; ShowUserInfo later fills it in for an occupied seat.
            HideAllUI();
            gameObject.SetActive(false);
            // Five slots are allocated, but AddMoneyAnimation only shifts and parents indices 0 to
            // 2, so Parent_MoneyAnimations needs at least three entries.
            MoneyAnimations = new GameObject[5];
            // Caches the aim centre in Parent_FirstUI local space. Update measures the gun-to-fish
            // direction against this cached point rather than the live transform.
            LocalTransCenterPos = GameUIManager_40000104.Instance.Parent_FirstUI.InverseTransformPoint(Trans_Center.position);
        }
        void OnEnable()
        {
            // The shoot buttons are toggled in a coroutine so that IsMyGroup is read one
            // fixed-update step after enabling, not at the moment of enabling.
            StartCoroutine(SetButtonOff());
        }
        IEnumerator SetButtonOff()
        {
            yield return new WaitForFixedUpdate();
            // Only the local player's seat keeps the left and right gun buttons; every other seat
            // hides them. Either button may be unassigned, so each one is null-checked.
            if (!IsMyGroup)
            {
                Debug.LogError("被设置为空");
                if (rightbutton)
                    rightbutton.gameObject.SetActive(false);
                if (leftbutton)
                    leftbutton.gameObject.SetActive(false);
            }
            else
            {
                Debug.LogError("打开");
                if (rightbutton)
                    rightbutton.gameObject.SetActive(true);
                if (leftbutton)
                    leftbutton.gameObject.SetActive(true);
            }
        }
        void OnDisable()
        {
            // Disabling the seat mid-session tears the LongXiaoJiuTian effect down the same way
            // StopLongXiaoJiuTian does. It does not start the payout display or the particle
            // effect, and it leaves BackBeiShu and BacktureMoney untouched.
            if (IsLongXiaoJiuTian)
            {
                foreach (GameObject go in LongXiaoJiutian_subFish)
                {
                    if (go)
                    {
                        // Each temporary fish or bullet object is destroyed with a one-second
                        // delay, not at once.
                        Destroy(go, 1.0f);
                    }

                }
                LongXiaoJiutian_subFish.Clear();

                Parent_LongXiaoJiuTianBig.SetActive(false);
                if (LongXiaoJiutian)
                    Destroy(LongXiaoJiutian.gameObject);
                LongXiaoJiutian_bg.SetActive(false);

                IsLongXiaoJiuTian = false;
            }
        }
        /// <summary>
        /// 隐藏所有对象
        /// </summary>
        private void HideAllUI()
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
        }

        /// <summary>
        /// 设置玩家信息
        /// </summary>
        /// <param name="userInfo"></param>
        /// <param name="isMy"></param>
        public void ShowUserInfo(SUserBaseInfo userInfo, bool isMy)
        {
            // Resets all transient visuals before a player is shown, and starts a fresh bullet
            // dictionary for the new occupant.
            HideAllUI();
            UserInfo = userInfo;
            DicBullets = new Dictionary<ushort, Bullet_40000104>();
            // Gun visuals come from the first configured cannon level: its value becomes the
            // multiplier label, and a show-count of 2 selects the two-barrel gun; any other value
            // selects the three-barrel gun. Without config data, neither gun is activated here.
            if (GameManager_40000104.Instance.HasReceiveConfigData)
            {
                UILbl_GunLevel.text = GameManager_40000104.Instance.ConfigData.nCannonLevelValList[0].ToString();
                if (GameManager_40000104.Instance.ConfigData.nCannonShowNumList[0] == 2)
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
            Debug.LogError("显示玩家的信息:: " + userInfo.iMoney);
            // Assigning through the property resets every barrel sprite to "UI_Gun". The power
            // icon stays hidden because HideAllUI already deactivated it.
            PowerFlag = 0;
            MyFlashEffectTime = 0;
            IsMyGroup = false;
            Effect_Flash.SetActive(false);
            // For the local seat, the side flash stays on for 10 seconds, counted down in Update,
            // and the aim uses the green assets. Other seats get blue. The label is the zero-based
            // desk station plus one: station 2 reads "03" for the local seat and "3" for others,
            // and station 9 reads "010" for the local seat.
            if (isMy)
            {
                MyFlashEffectTime = 10;
                IsMyGroup = true;
                Effect_Flash.SetActive(true);
                Trans_Aim.GetComponent<UISprite>().spriteName = "Aim_Green";
                UITexture_Aim.mainTexture = GameUIManager_40000104.Instance.Texture_AimGreen;
                UILbl_Aim.text = "0" + (UserInfo.iDeskStation + 1);
            }
            else
            {
                UILbl_Aim.text = (UserInfo.iDeskStation + 1).ToString();
                UITexture_Aim.mainTexture = GameUIManager_40000104.Instance.Texture_AimBlue;
                Trans_Aim.GetComponent<UISprite>().spriteName = "Aim_Blue";
            }

        }

        /// <summary>
        /// 显示经验值信息
        /// </summary>
        public void ShowExpInfo()
        {
        }
        /// <summary>
        /// 升级经验值，不用算法算比例
        /// </summary>
        /// <param name="updateLevelMsg"></param>
        /// <returns></returns>
        public IEnumerator UpdateExpLevel(MSG_GR_UpdateLevel updateLevelMsg)
        {
            // Stores the level and experience values from the message before any animation. This
            // is a coroutine, so the caller must run it with StartCoroutine.
            UserInfo.iGameLevel = updateLevelMsg.ilevelVal;
            UserInfo.iExperience = updateLevelMsg.iExpValCount;

            // A positive iUpgrade plays the UP arrow animation from its first frame for two
            // seconds before it is hidden.
            if (updateLevelMsg.iUpgrade > 0)
            {
                Obj_UpEXPLevelAni.SetActive(true);
                Obj_UpEXPLevelAni.GetComponent<UISpriteAnimation>().ResetToBeginning();
                yield return new WaitForSeconds(2);
                Obj_UpEXPLevelAni.SetActive(false);
            }
            ShowExpInfo();





        }
        void Update()
        {
            // While the followed fish is alive and hittable, the gun tracks it every frame. If no
            // clone exists yet, SetLockFish rebuilds the lock display. For sprite-card kinds,
            // which never get a clone, that means SetLockFish runs again on each such frame.
            if (FollowTargetFish != null && !FollowTargetFish.IsDead && FollowTargetFish.IsCanHit)
            {
                if (FollowTargetCloneFishObj == null)
                {
                    SetLockFish(FollowTargetFish);
                }
                Vector3 fishLocalPos = GameUIManager_40000104.Instance.Parent_FirstUI.InverseTransformPoint(FollowTargetFish.transform.position);
                // The fish's z is copied into the centre point so the direction lies in the UI
                // plane. Vector3.Angle then gives an unsigned angle from 0 to 180 degrees against
                // the right axis.
                Vector3 dir = (fishLocalPos - new Vector3(LocalTransCenterPos.x, LocalTransCenterPos.y, fishLocalPos.z)).normalized;
                float angle = Vector3.Angle(dir, Vector3.right);

                // Seats with Direction 2 or lower rotate by angle − 90; higher directions mirror
                // it to 90 − angle. For example, a fish straight along +x (angle 0) gives −90 for
                // the first case and 90 for the second.
                if (Direction <= 2)
                    Parent_Gun.localEulerAngles = new Vector3(0, 0, angle - 90);
                else
                    Parent_Gun.localEulerAngles = new Vector3(0, 0, 90 - angle);

                Vector3 FishForward = FollowTargetFish.GetFishLocalPosition();
                Vector3 GunForward = GameUIManager_40000104.Instance.Parent_FirstUI.InverseTransformPoint(Parent_Gun.position);
                GunForward = new Vector3(GunForward.x, GunForward.y, FishForward.z);
                // The aim texture grows in whole steps of 80 units. For a distance of 500: (500 −
                // 50) / 80 = 5 by integer division, minus 1 gives 4, so the width is 320. For a
                // distance of 200: 150 / 80 = 1, minus 1 gives 0, so the texture is collapsed. Any
                // distance under 130 also ends at 0.
                int dis = (int)(FishForward - GunForward).magnitude;
                int width = (dis - 50) / 80 - 1;
                if (width > 0)
                {
                    UITexture_Aim.width = width * 80;
                }
                else
                {
                    UITexture_Aim.width = 0;
                }
                Trans_Aim.position = FollowTargetFish.transform.position;

            }
            else if (FollowTargetCloneFishObj != null)
            {
                Destroy(FollowTargetCloneFishObj);
                Trans_Aim.gameObject.SetActive(false);
                UITexture_Aim.gameObject.SetActive(false);
                Obj_ShotTarget.SetActive(false);

                // When the local player drops a target, other seats that still follow that fish
                // get their aim marker back; SetLockFish hid those markers while the local seat
                // held the same fish.
                if (IsMyGroup && FollowTargetFish != null)
                {
                    for (int i = 0; i < GameUIManager_40000104.Instance.PlayerGroups.Length; i++)
                    {
                        if (!GameUIManager_40000104.Instance.PlayerGroups[i].IsMyGroup && FollowTargetFish.Equals(GameUIManager_40000104.Instance.PlayerGroups[i].FollowTargetFish))
                        {
                            GameUIManager_40000104.Instance.PlayerGroups[i].Trans_Aim.gameObject.SetActive(true);
                        }
                    }
                }
                FollowTargetFish = null;
            }

            // The shot throttle only matters for other players' seats; ShotGun sets it to 0.04 s
            // after each accepted remote shot.
            if (ShotIntervalTime > 0)
                ShotIntervalTime -= Time.deltaTime;

            // Reward popups hide themselves 5 seconds after ShowMoneyRewardEffect, and the side
            // flash hides after its 10 seconds. Each timer stops at zero or below.
            if (MoneyRewardTime > 0)
            {
                MoneyRewardTime -= Time.deltaTime;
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
                    Effect_Flash.SetActive(false);
                }
            }
        }

        /// <summary>
        /// 擒到大鱼显示的金额奖励特效
        /// </summary>
        /// <param name="totalMoney"></param>
        /// <param name="isBig"></param>
        public void ShowMoneyRewardEffect(int totalMoney, bool isBig)
        {
            // Big and small reward popups exclude each other. Showing either one restarts the
            // 5-second hide timer that Update counts down.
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

            MoneyRewardTime = 5;
        }
        /// <summary>
        /// 添加金币动画
        /// </summary>
        /// <param name="totalMoney"></param>
        /// <param name="rateNum"></param>
        /// <param name="isUp"></param>
        public void AddMoneyAnimation(int totalMoney, int rateNum, bool isUp)
        {
            // Works as a three-slot queue: the oldest animation in slot 2 is destroyed, slot 1
            // moves to 2 and slot 0 moves to 1. The byte loop visits i = 2 and i = 1 and stops
            // when i reaches 0.
            if (MoneyAnimations[2] != null)
            {
                Destroy(MoneyAnimations[2]);
            }
            for (byte i = 2; i >= 1; i--)
            {
                MoneyAnimations[i] = MoneyAnimations[i - 1];
            }

            GameObject obj;
            if (isUp)
            {
                obj = Instantiate(GameUIManager_40000104.Instance.MoneyAnimation_1) as GameObject;
            }
            else
            {
                obj = Instantiate(GameUIManager_40000104.Instance.MoneyAnimation_2) as GameObject;
            }
            MoneyAnimations[0] = obj;
            // Every live animation is re-parented to the anchor matching its new slot and reset to
            // a zero offset, zero rotation and unit scale, so older animations shift to the next
            // anchor.
            for (byte i = 0; i < 3; i++)
            {
                if (MoneyAnimations[i] != null)
                {
                    MoneyAnimations[i].transform.parent = Parent_MoneyAnimations[i];
                    MoneyAnimations[i].transform.localPosition = Vector3.zero;
                    MoneyAnimations[i].transform.localEulerAngles = Vector3.zero;
                    MoneyAnimations[i].transform.localScale = Vector3.one;
                }
            }

            IsMoneyRed = !IsMoneyRed;
            obj.GetComponent<UIMoneyEffect_40000104>().InitData(totalMoney, rateNum, IsMoneyRed, isUp);
        }

        /// <summary>
        /// 改变炮的等级切换炮及其倍数
        /// </summary>
        /// <param name="gunLevel"></param>
        /// <param name="isTwo"></param>
        /// <returns></returns>
        public GameObject ChangeGunLevel(int gunLevel, bool isTwo)
        {
            // Only one gun object is active at a time. The active one is returned so ShotGun can
            // play its recoil tween.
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
        /// <summary>
        /// 锁定鱼的框
        /// </summary>
        /// <param name="targetFish"></param>
        public void SetLockFish(Fish_40000104 targetFish)
        {
            // Any previous clone is destroyed first, so at most one clone exists per seat.
            if (FollowTargetCloneFishObj != null)
            {
                Destroy(FollowTargetCloneFishObj);
            }
            // A fish that cannot be hit yet is only remembered, and no lock visuals are shown.
            // Update calls back into this method once the fish becomes hittable and no clone
            // exists.
            if (targetFish != null && !targetFish.IsCanHit)
            {
                FollowTargetFish = targetFish;
                return;
            }
            // Before switching targets, the local seat gives back the aim markers it hid on other
            // seats for its previous fish.
            if (IsMyGroup && FollowTargetFish != null)
            {
                for (int i = 0; i < GameUIManager_40000104.Instance.PlayerGroups.Length; i++)
                {
                    if (FollowTargetFish.Equals(GameUIManager_40000104.Instance.PlayerGroups[i].FollowTargetFish) && !GameUIManager_40000104.Instance.PlayerGroups[i].IsMyGroup)
                    {
                        GameUIManager_40000104.Instance.PlayerGroups[i].Trans_Aim.gameObject.SetActive(true);
                    }
                }
            }
            if (targetFish != null)
            {
                string lockCard = "Fish_Lock";

                // Ordinary kinds map to a zero-padded card name, so kind 7 gives "Fish_Lock07" and
                // kind 12 gives "Fish_Lock12". BigLightNing uses its group kind, so group 3 gives
                // "Fish_Lock20_03". The remaining special kinds get a live clone and the plain
                // "Fish_Lock" frame, which is also the name left in place if the clone cannot be
                // created.
                if (targetFish.FishData.btFishKind != (byte)EFishKind.BigLightNing &&
                    targetFish.FishData.btFishKind != (byte)EFishKind.BigBoss &&
                    targetFish.FishData.btFishKind != (byte)EFishKind.Waterfall &&
                    targetFish.FishData.btFishKind != (byte)EFishKind.FiveStar &&
                    targetFish.FishData.btFishKind != (byte)EFishKind.SmallLightning)
                {
                    if (targetFish.FishData.btFishKind < 10)
                        lockCard += "0";
                    lockCard += targetFish.FishData.btFishKind.ToString();
                }
                else if (targetFish.FishData.btFishKind == (byte)EFishKind.BigLightNing)
                {
                    lockCard = "Fish_Lock20_";
                    if (targetFish.FishData.FishKindGroup1 < 10)
                        lockCard += "0";
                    lockCard += targetFish.FishData.FishKindGroup1.ToString();
                }

                else
                {
                    FollowTargetCloneFishObj = GameUIManager_40000104.Instance.CreateFish(targetFish.FishData, targetFish.FishPointList, 215, false, false);

                    if (FollowTargetCloneFishObj != null)
                    {
                        // The clone is purely visual: its collider and Fish_40000104 script are
                        // disabled so it neither takes hits nor moves, and its child object is
                        // switched on. It is centred inside Obj_ShotTarget, with a rotation that
                        // depends on IsSpecailFish.
                        FollowTargetCloneFishObj.collider.enabled = false;
                        Fish_40000104 _fish = FollowTargetCloneFishObj.GetComponent<Fish_40000104>();
                        _fish.MyChildObj.SetActive(true);
                        _fish.enabled = false;
                        FollowTargetCloneFishObj.transform.parent = Obj_ShotTarget.transform;
                        FollowTargetCloneFishObj.transform.localPosition = Vector3.zero;
                        if (targetFish.IsSpecailFish(targetFish.FishData.btFishKind))
                        {
                            FollowTargetCloneFishObj.transform.localEulerAngles = new Vector3(0, 90, 0);
                        }
                        else
                        {
                            FollowTargetCloneFishObj.transform.localEulerAngles = new Vector3(-90, 90, 0);
                        }
                        FollowTargetCloneFishObj.GetComponent<Fish_40000104>().SetTargetFishScale();
                        lockCard = "Fish_Lock";
                    }
                }
                // Only one aim marker is shown per shared fish. If the local seat locks a fish,
                // other seats following the same fish hide theirs. If another seat locks the fish
                // the local seat follows, this seat's marker is hidden.
                if (IsMyGroup)
                {
                    for (int i = 0; i < GameUIManager_40000104.Instance.PlayerGroups.Length; i++)
                    {
                        if (targetFish.Equals(GameUIManager_40000104.Instance.PlayerGroups[i].FollowTargetFish) && !GameUIManager_40000104.Instance.PlayerGroups[i].IsMyGroup)
                        {
                            GameUIManager_40000104.Instance.PlayerGroups[i].Trans_Aim.gameObject.SetActive(false);
                        }
                    }
                }
                else if (targetFish.Equals(GameUIManager_40000104.Instance.MyPlayerGroup.FollowTargetFish))
                {
                    Trans_Aim.gameObject.SetActive(false);
                }
                Trans_Aim.gameObject.SetActive(true);
                UITexture_Aim.gameObject.SetActive(true);
                LockFish_card.spriteName = lockCard;
                Obj_ShotTarget.SetActive(true);
            }
            else
            {
                // A null target clears every lock visual; the assignment below then sets
                // FollowTargetFish to null.
                Trans_Aim.gameObject.SetActive(false);
                UITexture_Aim.gameObject.SetActive(false);
                Obj_ShotTarget.SetActive(false);
            }
            FollowTargetFish = targetFish;
        }

        /// <summary>
        /// Setting the flag also reskins every barrel sprite in both guns. A value of 1 uses blue
        /// sprites, 2 uses red, and any other value uses the plain "UI_Gun" sprite, in which case
        /// the power icon's sprite name is left unchanged.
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

                String bulletName;
                if (_PowerFlag == 1)
                {
                    bulletName = "UI_Gun_Blue";
                    UISprite_Power.spriteName = "UI_Game_Nengliangpao";
                }
                else if (_PowerFlag == 2)
                {
                    bulletName = "UI_Gun_Red";
                    UISprite_Power.spriteName = "Icon_Zhonglipao";
                }
                else
                {
                    bulletName = "UI_Gun";
                }

                for (byte i = 0; i < UISprite_GunTwo.Length; i++)
                {
                    UISprite_GunTwo[i].spriteName = bulletName;
                }
                for (byte i = 0; i < UISprite_GunThree.Length; i++)
                {
                    UISprite_GunThree[i].spriteName = bulletName;
                }
            }
        }
        /// <summary>
        /// 设置子弹类型,改变下方的标图
        /// </summary>
        /// <param name="flag"></param>
        public void SetPower(byte flag)
        {
            PowerFlag = flag;
            // The power icon shows for any non-zero flag, so 0 is the only value that hides it.
            bool isActive = !(flag == 0);
            UISprite_Power.gameObject.SetActive(isActive);
        }
        /// <summary>
        /// 改变金额
        /// </summary>
        /// <param name="money"></param>
        public void ChangeMoney(int money)
        {
            // The balance is clamped so that it never goes below zero. For the local seat, the new
            // balance is also passed to the UISettlement callback when one is registered.
            UserInfo.iMoney += money;
            if (UserInfo.iMoney < 0)
                UserInfo.iMoney = 0;
            UILbl_LeftBullet.text = UserInfo.iMoney.ToString();
            #region 

            if (IsMyGroup)
            {
                if (Game_Fish.UISettlement.ReSetMyMoney != null)
                {
                    Game_Fish.UISettlement.ReSetMyMoney(UserInfo.iMoney);
                }
            }

            #endregion
        }
        /// <summary>
        /// 射击
        /// </summary>
        /// <param name="isTwo"></param>
        /// <param name="bulletID"></param>
        /// <param name="gunLevel"></param>
        /// <param name="zRotation"></param>
        public void ShotGun(bool isTwo, ushort bulletID, int gunLevel, float zRotation, bool JiQiRen, byte ChairID)
        {
            // The shot cost equals the gun level and is always deducted, even when the throttle
            // below then drops the visual shot for a remote seat.
            ChangeMoney(-gunLevel);

            // Remote seats accept at most one visual shot per 0.04 s; a shot inside the window
            // returns after the deduction and spawns nothing. The local seat is never throttled.
            if (!IsMyGroup)
            {
                if (ShotIntervalTime > 0)
                    return;
                ShotIntervalTime = 0.04f;
            }

            Transform bulletTrans;
            TweenPosition gunAni = ChangeGunLevel(gunLevel, isTwo).GetComponent<TweenPosition>();
            // There are six pooled bullet prefabs: two-barrel or three-barrel, each with a plain,
            // blue (PowerFlag 1) or red (PowerFlag 2) version.
            if (isTwo)
            {
                if (PowerFlag == 1)
                {
                    bulletTrans = GamePoolManager_40000104.Instance.BulletSpawnPool.Spawn(GamePoolManager_40000104.Instance.Trans_BulletBlue_2);
                }
                else if (PowerFlag == 2)
                {
                    bulletTrans = GamePoolManager_40000104.Instance.BulletSpawnPool.Spawn(GamePoolManager_40000104.Instance.Trans_BulletRed_2);
                }
                else
                {
                    bulletTrans = GamePoolManager_40000104.Instance.BulletSpawnPool.Spawn(GamePoolManager_40000104.Instance.Trans_Bullet_2);
                }
            }
            else
            {
                if (PowerFlag == 1)
                {
                    bulletTrans = GamePoolManager_40000104.Instance.BulletSpawnPool.Spawn(GamePoolManager_40000104.Instance.Trans_BulletBlue_3);
                }
                else if (PowerFlag == 2)
                {
                    bulletTrans = GamePoolManager_40000104.Instance.BulletSpawnPool.Spawn(GamePoolManager_40000104.Instance.Trans_BulletRed_3);
                }
                else
                {
                    bulletTrans = GamePoolManager_40000104.Instance.BulletSpawnPool.Spawn(GamePoolManager_40000104.Instance.Trans_Bullet_3);
                }
            }

            // The bullet starts at the muzzle's world x and y with z set to 0, and takes the
            // muzzle's world rotation.
            bulletTrans.position = new Vector3(Trans_BulletPosition.position.x, Trans_BulletPosition.position.y, 0);

            bulletTrans.eulerAngles = Trans_BulletPosition.eulerAngles;
            bulletTrans.localScale = Vector3.one;

            gunAni.enabled = true;
            gunAni.ResetToBeginning();
            gunAni.PlayForward();

            UISpriteAni_Boom.enabled = true;
            UISpriteAni_Boom.ResetToBeginning();

            Bullet_40000104 bulletData = bulletTrans.GetComponent<Bullet_40000104>();

            // The server-supplied rotation is applied only when nothing is locked; otherwise
            // Update keeps the gun aimed at the fish.
            if (FollowTargetFish == null)
            {
                Parent_Gun.localEulerAngles = new Vector3(0, 0, zRotation);
            }



            // A duplicate bullet ID keeps the first registered bullet. The new bullet is still
            // initialised, but it is not tracked in DicBullets.
            if (!DicBullets.ContainsKey(bulletID))
            {
                DicBullets.Add(bulletID, bulletData);
            }

            Vector3 localBulletPos = Trans_BulletPosition.position;
            localBulletPos = GamePoolManager_40000104.Instance.BulletSpawnPool.transform.InverseTransformPoint(localBulletPos);
            // The start position is passed in the bullet pool's local space, together with the
            // locked fish (which may be null), this group, the seat ownership and the power flag.
            bulletData.InitData(FollowTargetFish, this, localBulletPos, IsMyGroup, bulletID, PowerFlag, isTwo, JiQiRen, ChairID);

            // When the seat exceeds the configured on-screen bullet count, one bullet chosen at
            // random from the dictionary has DestroyBullet called on it. The chosen bullet can be
            // the one just fired.
            if (DicBullets.Count > GameManager_40000104.Instance.ConfigData.nBulletCountInSereen)
            {
                List<ushort> bulletIDs = new List<ushort>(DicBullets.Keys);
                ushort tmpBulletID = bulletIDs[UnityEngine.Random.Range(0, bulletIDs.Count)];
                DicBullets[tmpBulletID].DestroyBullet();
            }
        }

        /// <summary>
        /// 启动龙啸九天
        /// </summary>
        public void StartLongXiaoJiuTian(int byCannonLevelIndex)
        {
            // A new session starts only if the manager provides a LongXiaoJiutian template.
            // Without one, nothing happens and IsLongXiaoJiuTian stays false.
            if (!IsLongXiaoJiuTian)
            {
                if (GameUIManager_40000104.Instance.LongXiaoJiutian != null)
                {
                    this.byCannonLevelIndex = byCannonLevelIndex;
                    LXJT_time = 0;
                    if (LongXiaoJiutian)
                        Destroy(LongXiaoJiutian);


                    LongXiaoJiutian = Instantiate(GameUIManager_40000104.Instance.LongXiaoJiutian) as GameObject;
                    LongXiaoJiutian.transform.parent = Parent_LongXiaoJiuTianBig.transform;
                    LongXiaoJiutian.transform.localPosition = Vector3.zero;
                    LongXiaoJiutian.transform.localScale = Vector3.one;
                    // Quaternion.Euler(Vector3.one) rotates the instance by one degree on each
                    // axis; it is not an identity rotation.
                    LongXiaoJiutian.transform.localRotation = Quaternion.Euler(Vector3.one);
                    LongXiaoJiutian.SetActive(true);

                    Parent_LongXiaoJiuTianBig.SetActive(true);
                    LongXiaoJiutian_bg.SetActive(true);
                    IsLongXiaoJiuTian = true;
                    LongXiaoJiutian_Label.text = "0";
                    EndCatchFish = false;

                    // The timeout coroutine is started by name so that waifortiems can cancel it
                    // with StopCoroutine using the same string.
                    StartCoroutine("LongXiaoJiuTian_time");
                }

            }
            else
            {
                // Restarting during an active session schedules the existing temporary objects for
                // destruction but leaves them in the list. It also restarts the 18-second timeout
                // count and resets the rate label to "0".
                foreach (GameObject go in LongXiaoJiutian_subFish)
                {
                    if (go)
                    {
                        Destroy(go, 1.0f);
                    }

                }
                LXJT_time = 0;
                LongXiaoJiutian_Label.text = "0";

            }
        }
        /// <summary>
        ///  龙啸九天抓鱼
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="dwFishIDList"></param>
        public void SetLongXiaoJiuTian(CMD_S_LXJT_DO_CAPTURE_FISH msg, List<sLxjtCatchFishInfo> dwFishIDList)
        {
            // A capture message can arrive without a prior start; this opens a session with cannon
            // level index 0. If no template exists the session stays inactive, and the whole
            // message is ignored.
            if (!IsLongXiaoJiuTian)
                StartLongXiaoJiuTian(0);
            if (IsLongXiaoJiuTian)
            {
                // Each capture message resets the timeout counter, so the session ends about 18
                // seconds after the last message unless an end message finishes it first.
                LXJT_time = 0;


                foreach (sLxjtCatchFishInfo ar in dwFishIDList)
                {
                    Fish_40000104 targetFish = GameUIManager_40000104.Instance.GetInFishList(ar.btFishKind, ar.dwFishIDList);


                    #region 龙啸九天抓的鱼
                    bool IsFish = false;
                    if (targetFish != null)
                    {

                        // A capture bullet is launched only when the found fish has the requested
                        // ID and is hittable and alive. A found fish that is dead or unhittable is
                        // removed from the fish list and destroyed. When no fish is found, the ID
                        // is removed from the manager's byte data list.
                        if (targetFish.FishData.dwFishID == ar.dwFishIDList)
                        {

                            Debug.LogError("找到鱼 ID: " + ar.dwFishIDList + "鱼的类型: " + ar.btFishKind);
                            if (targetFish.IsCanHit && !targetFish._IsDead)
                            {
                                IsFish = true;
                                GameObject Bullets_L = Instantiate(GameUIManager_40000104.Instance.Bullets_LongXiaoJiuTian_) as GameObject;
                                Bullets_LongXiaoJiuTian b_Ls = Bullets_L.AddComponent<Bullets_LongXiaoJiuTian>();
                                b_Ls.transform.parent = GameUIManager_40000104.Instance.Parent_Fish;
                                b_Ls.transform.localScale = new Vector3(1f, 1f, 1f);
                                b_Ls.transform.position = LongXiaoJiutian_vector;


                                #region
                                b_Ls.ChatTheFish(targetFish);
                                LongXiaoJiutian_subFish.Add(b_Ls.gameObject);
                                // Each launched bullet gets its own waifortiems coroutine, which
                                // removes it after about 4.5 seconds and may end the session.
                                StartCoroutine(waifortiems(b_Ls.gameObject, msg.nCurTotalCaptureRate, msg.iCurTotalCaptureMoney));
                                #endregion
                            }
                            else
                            {
                                GameUIManager_40000104.Instance.RemoveFishInFishList(targetFish);
                                Destroy(targetFish.gameObject);
                            }


                        }
                    }
                    else
                    {
                        GameManager_40000104.Instance.RemoveOnFishByteDataList(ar.dwFishIDList);

                        Debug.LogError("对象为空: 找不到鱼 ：ID: " + ar.dwFishIDList + "鱼的类型: " + ar.btFishKind);
                    }

                    LongXiaoJiutian_Label.text = msg.nCurTotalCaptureRate.ToString();
                    #endregion


                    #region 没有抓到鱼
                    // When no live fish could be used, including an ID mismatch or a dead fish, a
                    // stand-alone model of the requested kind is spawned inside a new capture
                    // bullet at the launch point. This way every captured fish in the message is
                    // still shown.
                    if (!IsFish)
                    {
                        Debug.Log("找不到要抓的鱼!");
                        if (ar.btFishKind >= 0 && ar.btFishKind < (int)EFishKind.EnumFishKindCount)
                        {
                            if (GameUIManager_40000104.Instance.FishAssets[ar.btFishKind])
                            {
                                GameObject Fish_F = Instantiate(GameUIManager_40000104.Instance.FishAssets[ar.btFishKind]) as GameObject;
                                if (!Fish_F)
                                {
                                    Debug.LogError("错误ID： " + ar.btFishKind);
                                    // A failed instantiation returns from the whole method. The
                                    // remaining fish, the end flag and the rate payout for this
                                    // message are then skipped.
                                    return;
                                }
                                GameObject Bullets_L = Instantiate(GameUIManager_40000104.Instance.Bullets_LongXiaoJiuTian_) as GameObject;
                                Bullets_LongXiaoJiuTian b_Ls = Bullets_L.AddComponent<Bullets_LongXiaoJiuTian>();
                                b_Ls.transform.parent = GameUIManager_40000104.Instance.Parent_Fish;
                                b_Ls.transform.localScale = new Vector3(1f, 1f, 1f);
                                b_Ls.transform.position = new Vector3(LongXiaoJiutian_vector.x, LongXiaoJiutian_vector.y, 0);
                                Fish_F.transform.parent = b_Ls.transform;
                                Fish_F.transform.localPosition = new Vector3(0, 0, 0);
                                Fish_F.transform.localScale = Vector3.one;
                                Fish_F.name = "Fish_" + ar.btFishKind + "_" + ar.dwFishIDList.ToString();
                                Fish_40000104 _TargetFish = Fish_F.GetComponent<Fish_40000104>();
                                if (_TargetFish)
                                {
                                    // The display fish is made inert: its script and collider are
                                    // disabled and it is marked as not dead. Only the fish model
                                    // is tracked in LongXiaoJiutian_subFish, while its parent
                                    // bullet is handed to waifortiems.
                                    _TargetFish.SetFishDepth(2150);
                                    _TargetFish.IsDead = false;
                                    _TargetFish.enabled = false;
                                    _TargetFish.collider.enabled = false;
                                }
                                #region
                                LongXiaoJiutian_subFish.Add(Fish_F);
                                StartCoroutine(waifortiems(b_Ls.gameObject, msg.nCurTotalCaptureRate, msg.iCurTotalCaptureMoney));
                                #endregion
                            }
                            else
                            {
                                Debug.LogError("错误ID： " + ar.btFishKind);
                            }



                        }
                        else
                        {

                            Debug.LogError("错误ID： " + ar.btFishKind);
                        }


                    }

                    #endregion

                    // The end flag is checked inside the loop, so a message with an empty capture
                    // list never sets EndCatchFish.
                    if (msg.btIsEnd == 1)
                    {
                        LXJT_time = 0;
                        EndCatchFish = true;
                        Debug.Log("龙啸九天,最后一次抓鱼！！");
                    }
                }
                #region 比率更新
                // One payout coroutine runs per message, whatever the number of fish in it.
                StartCoroutine(LXJT_BiZhu(msg.nCurTotalCaptureRate, msg.iCurTotalCaptureMoney, msg.btChairID));
                #endregion
            }
        }
        /// <summary>
        /// 倍率和金币结算
        /// </summary>
        /// <returns></returns>
        IEnumerator LXJT_BiZhu(int BeiShu, int tureMoney, int wChairID)
        {
            yield return new WaitForSeconds(3.5f);
            List<Game_Fish.MoneyPoint> moneyPointList = new List<Game_Fish.MoneyPoint>();

            // The server sends running totals, so the payout is the difference from the totals
            // already paid. For example, rate 30 with 3000 coins followed by rate 50 with 5000
            // coins pays 30× / 3000 first and then 20× / 2000.
            GameUIManager_40000104.Instance.PlayGoldAnimation(GameUIManager_40000104.Instance.Parent_FirstUI.InverseTransformPoint(LongXiaoJiutian_bg.transform.position),
                                                              this, tureMoney - BacktureMoney, BeiShu - BackBeiShu, moneyPointList);
            if (moneyPointList.Count > 0)
            {
                StartCoroutine(GameUIManager_40000104.Instance.CreateMoneyGameObjectList_LongXiaoJiuTian(moneyPointList, 0.5f));
            }

            yield return new WaitForSeconds(0.1f);

            int direction = GameManager_40000104.Instance.GetFishPlayerDirection(wChairID);
            // The coin animation plays with isUp true when the capturing chair maps to a direction
            // above 2.
            AddMoneyAnimation(tureMoney - BacktureMoney, BeiShu - BackBeiShu, direction > 2 ? true : false);

            // The cumulative totals are stored after paying, and ShowGetMoney resets them to zero
            // once the session's final amount has been shown.
            BackBeiShu = BeiShu;
            BacktureMoney = tureMoney;

        }
        /// <summary>
        /// 执行时间 
        /// </summary>
        /// <returns></returns>
        IEnumerator waifortiems(GameObject Bullets_L, int BeiShu, int tureMoney)
        {


            yield return new WaitForSeconds(4f);
            // The bullet object may already be gone, for example destroyed by StopLongXiaoJiuTian.
            // In that case the removal and the per-fish effect are skipped.
            if (Bullets_L)
            {
                yield return new WaitForSeconds(0.5f);
                Destroy(Bullets_L);
                StartCoroutine(PlayerTeXiao(0f));
            }
            // The first coroutine that sees the end flag cancels the timeout and plays the
            // completion effect before stopping the session. Later coroutines reaching this point
            // may replay the effect, but IsLongXiaoJiuTian makes their stop call do nothing.
            if (EndCatchFish)
            {
                StopCoroutine("LongXiaoJiuTian_time");
                yield return new WaitForSeconds(2f);
                LongXiaoJiutian_Texiao_2.gameObject.SetActive(true);
                LongXiaoJiutian_Texiao_2.Play();
                yield return new WaitForSeconds(2);
                LongXiaoJiutian_Texiao_2.gameObject.SetActive(false);
                yield return new WaitForFixedUpdate();
                StopLongXiaoJiuTian();
            }
        }

        #region 龙啸九天结束
        /// <summary>
        /// 龙啸九天结束。
        /// </summary>
        public void StopLongXiaoJiuTian()
        {
            // Safe to call repeatedly: only the first call after a start does the teardown, the
            // payout display, the particle effect and the call with kind 99.
            if (IsLongXiaoJiuTian)
            {
                #region 清空所有临时鱼
                foreach (GameObject go in LongXiaoJiutian_subFish)
                {
                    if (go)
                    {
                        Debug.Log("StopLongXiaoJiuTian  gameObject.name:" + go.gameObject.name);
                        Destroy(go, 1.0f);
                    }

                }
                LongXiaoJiutian_subFish.Clear();
                if (Parent_LongXiaoJiuTianBig)
                    Parent_LongXiaoJiuTianBig.SetActive(false);
                if (LongXiaoJiutian)
                    Destroy(LongXiaoJiutian.gameObject);
                #endregion
                IsLongXiaoJiuTian = false;

                // The final amount shown comes from BacktureMoney, which holds the cumulative
                // coins paid so far in this session.
                StartCoroutine(ShowGetMoney());

                StartCoroutine(GameUIManager_40000104.Instance.CreateXiao(gameObject.transform.localPosition, "Particle_LXJT_DSY", 0, 5f));

                GameUIManager_40000104.Instance.GetFishAudioPathByFishKind(99);


            }

        }

        IEnumerator ShowGetMoney()
        {
            yield return new WaitForSeconds(1.5f);
            GetMoney.gameObject.SetActive(true);

            // The background is raised 2 units per frame while the counter is at most 80. That is
            // 41 steps, or 82 units in total, before it waits 2 seconds, hides, and snaps back to
            // its saved position.
            GetMoney.text = BacktureMoney.ToString();
            int bg_y = 0;
            Vector3 LongXiaoJiutian_bg_Vector = LongXiaoJiutian_bg.transform.localPosition;
            while (bg_y <= 80)
            {

                bg_y += 2;
                LongXiaoJiutian_bg.transform.localPosition = new Vector3(LongXiaoJiutian_bg.transform.localPosition.x, LongXiaoJiutian_bg.transform.localPosition.y + 2, LongXiaoJiutian_bg.transform.localPosition.z);
                yield return null;
            }

            yield return new WaitForSeconds(2f);
            GetMoney.gameObject.SetActive(false);
            LongXiaoJiutian_bg.SetActive(false);
            LongXiaoJiutian_bg.transform.localPosition = LongXiaoJiutian_bg_Vector;





            // The running totals are cleared here, so the next session's first payout starts from
            // zero.
            BackBeiShu = 0;
            BacktureMoney = 0;
        }

        /// <summary>
        /// 播放每只鱼的特效
        /// </summary>
        /// <returns></returns>
        public IEnumerator PlayerTeXiao(float time)
        {
            // Shows the per-fish text effect after the given delay and hides it again 2 seconds
            // later. It is run as a coroutine from waifortiems.
            yield return new WaitForSeconds(time);
            LongXiaoJiutian_Texiao.gameObject.SetActive(true);
            LongXiaoJiutian_Texiao.Play();
            yield return new WaitForSeconds(2f);
            LongXiaoJiutian_Texiao.gameObject.SetActive(false);
        }

        private IEnumerator LongXiaoJiuTian_time()
        {

            // Counts whole seconds until 18. Resetting LXJT_time elsewhere extends the session,
            // and reaching 18 ends it through StopLongXiaoJiuTian.
            while (LXJT_time < 18f)
            {
                yield return new WaitForSeconds(1);
                LXJT_time++;
            }

            Debug.Log("龙啸九天超时");
            StopLongXiaoJiuTian();
        }
        #endregion




    }
}
