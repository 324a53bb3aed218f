/*
 * Drives one seat's player panel in the fish shooting game: nickname, money, gun display, aim
 * marker, reward popups, money animations and bullet firing. Init hides and deactivates the panel,
 * and ShowUserInfo later fills it for a seated user. Update then runs each frame to turn the
 * cannon toward a locked fish, count down timed effects and drop the lock once the fish is dead or
 * not hittable. ShotGun charges the shot through ChangeMoney, spawns a pooled bullet and tracks it
 * in DicBullets by bullet ID. Panels read one another's FollowTargetFish and IsMyGroup through
 * GameUIManager_40000110.Instance.PlayerGroups, so when the local player locks a fish, other
 * seats' aim markers on that fish are hidden.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Game_Fish;
using Game_40000110;

namespace Game_40000110
{
    /// <summary>
    /// One instance per seat; the manager keeps them in PlayerGroups and flags the local player's
    /// panel with IsMyGroup.
    /// </summary>
    public class UIPlayerGroup_40000110 : MonoBehaviour {

        public GameObject Effect_Flash;
        public GameObject Obj_Gun_Two;
        public GameObject Obj_Gun_Three;
        public GameObject Obj_ShotTarget;
        public GameObject Obj_BigMoneyReward;
        public GameObject Obj_SmallMoneyReward;
        public GameObject Obj_EXPLevelGroup;
        public GameObject Obj_UpEXPLevelAni; 
        public Transform Parent_Gun;
        public Transform Trans_BulletPosition;
        public Transform Trans_Center;
        public UISpriteAnimation UISpriteAni_Boom;
        public UISpriteAnimation UISpriteAni_Boom2;
        public UISlider UISlider_Exp;
        public UILabel UILbl_ExpLevel;
        public UILabel UILbl_ExpLevelPercent;
        public Transform Trans_Aim;
        public UILabel UILbl_GunLevel;
        public UILabel UILbl_NickName;
        public UILabel UILbl_LeftBullet;
        public UILabel UILbl_SmallMoneyReward;
        public UILabel UILbl_BigMoneyReward;
        public UILabel UILbl_Aim;
        public UISprite UISprite_GunTwo;
        public UISprite UISprite_GunThree;
        public UISprite UISprite_Power;
        public SUserBaseInfo UserInfo;
        [HideInInspector]
        public bool IsMyGroup = false;
        [HideInInspector]
        public Fish_40000110 FollowTargetFish;
        /// <summary>
        /// Static preview copy of the locked fish, shown under Obj_ShotTarget; its presence tells
        /// Update whether the preview still needs building or tearing down.
        /// </summary>
        GameObject FollowTargetCloneFishObj;
        public Transform[] Parent_MoneyAnimations;
        [HideInInspector]
        public GameObject[] MoneyAnimations;
        float MoneyRewardTime;
        float MyFlashEffectTime;
        bool IsMoneyRed;
        byte _PowerFlag;
        /// <summary>
        /// Values up to 2 turn the gun by Angle - 90 in Update; larger values mirror it to 90 -
        /// Angle.
        /// </summary>
        public int Direction;
        /// <summary>
        /// Gun pivot in Parent_FirstUI local space, computed once in Init and used as the origin of
        /// every aim direction.
        /// </summary>
        public Vector3 LocalTransCenterPos;
        /// <summary>
        /// Throttle for remote seats' shots; ShotGun sets it to 0.04 seconds and Update counts it
        /// down.
        /// </summary>
        float ShotIntervalTime;
        /// <summary>
        /// Countdown until Update hides the slot 2 money animation; AddMoneyAnimation restarts it
        /// at 3 seconds.
        /// </summary>
        float HideTime = 3f;
        [HideInInspector]
        public Dictionary<ushort, Bullet_40000110> DicBullets = new Dictionary<ushort, Bullet_40000110>();
        [HideInInspector]
        public int HelJiQiRen_ID;
        public ChangeGunShoot_40000110 rightbutton;
        public ChangeGunShoot_40000110 leftbutton;
        public GameObject BaoJi_Object;
        void Start()
        {

        }

        /// <summary>
        /// Must run before AddMoneyAnimation or Update use MoneyAnimations or LocalTransCenterPos;
        /// an id of 2, for example, selects sprite "UI_PlayerGoldBox_2".
        /// </summary>
        public void Init(int id)
        {
            HideAllUI();
            transform.GetChild(0).FindChild("GoldBox").GetComponent<UISprite>().spriteName = "UI_PlayerGoldBox_"+id;

            gameObject.SetActive(false);
            MoneyAnimations = new GameObject[3];
            // Cached only here, so if the panel moves after Init the aim math keeps using this
            // point.
            LocalTransCenterPos = GameUIManager_40000110.Instance.Parent_FirstUI.InverseTransformPoint(Trans_Center.position);
        }

        void HideAllUI()
        {
            UISpriteAni_Boom.enabled = false;
            Effect_Flash.SetActive(false);
            Obj_Gun_Two.SetActive(false);
            Obj_Gun_Three.SetActive(false);
            UISprite_Power.gameObject.SetActive(false);
            Obj_ShotTarget.SetActive(false);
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

        /// <summary>
        /// Waits one fixed-update step before reading IsMyGroup, so a value set in the frame the
        /// panel is enabled is seen; the gun-change buttons are shown only on the local panel, and
        /// each is null-checked.
        /// </summary>
        IEnumerator SetButtonOff()
        {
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

        /// <summary>
        /// Resets the panel for a new occupant; replacing DicBullets drops every bullet reference
        /// from the previous user.
        /// </summary>
        public void ShowUserInfo(SUserBaseInfo userInfo, bool isMy)
        {
            HideAllUI();
            UserInfo = userInfo;
            DicBullets = new Dictionary<ushort, Bullet_40000110>();
            // Gun level and barrel style come from the first entries of the config lists, and are
            // applied only once config data has arrived; a show-number of 2 picks the two-barrel
            // gun, and any other value picks the three-barrel gun.
            if (GameManager_40000110.Instance.HasReceiveConfigData)
            {
                UILbl_GunLevel.text = GameManager_40000110.Instance.ConfigData.nCannonLevelValList[0].ToString();
                if (GameManager_40000110.Instance.ConfigData.nCannonShowNumList[0] == 2)
                {
                    Obj_Gun_Two.SetActive(true);
                }
                else
                {
                    Obj_Gun_Three.SetActive(true);

                }

                ShowExpInfo();
            }
            UpDateUserInfo();
            UILbl_NickName.text = userInfo.szNickName;

            // Assigning through the property also resets the gun sprites to their A variants.
            PowerFlag = 0;
            MyFlashEffectTime = 0f;
            IsMyGroup = false;
            Effect_Flash.SetActive(false);
            if (isMy)
            {
                // The flash stays on for 10 seconds; Update turns it off when the countdown passes
                // zero.
                MyFlashEffectTime = 10f;
                IsMyGroup = true;
                Effect_Flash.SetActive(true);
                Trans_Aim.GetComponent<UISprite>().spriteName = "Aim_Green";
                // Seats are shown one-based; iDeskStation 2 gives "03" here and "3" on a remote
                // panel.
                UILbl_Aim.text = "0" + (UserInfo.iDeskStation + 1).ToString();

                Transform Moneyteam = transform.FindChild("MoneyTeam");
                if (Moneyteam)
                {
                    // Offsets from the current position, so the move is relative to wherever
                    // MoneyTeam sits when this runs.
                    Moneyteam.localPosition = new Vector3(Moneyteam.localPosition.x-20, Moneyteam.localPosition.y, Moneyteam.localPosition.z);
                }
            }
            else
            {
                UILbl_Aim.text = (UserInfo.iDeskStation + 1).ToString();
                Trans_Aim.GetComponent<UISprite>().spriteName = "Aim_Blue";
            }
        }

        /// <summary>
        /// Shows money and toggles BaoJi_Object; the comparison is strict, so with iTipBaoJiMoney
        /// 1000 a balance of exactly 1000 keeps it hidden.
        /// </summary>
        public void UpDateUserInfo()
        {
            UILbl_LeftBullet.text = UserInfo.iMoney.ToString();

            if (UserInfo.iMoney > GameManager_40000110.Instance.ConfigData.iTipBaoJiMoney)
            {
                BaoJi_Object.SetActive(true);
            }
            else {
                BaoJi_Object.SetActive(false);
            }
            // Only the local panel pushes its balance to the settlement callback, and only when
            // one is registered.
            if (IsMyGroup && UISettlement.ReSetMyMoney != null)
            {
                UISettlement.ReSetMyMoney(UserInfo.iMoney);
            }

        }

        public void ShowExpInfo()
        {
        }

        void Update()
        {
            // Every 3 seconds without a reset, the oldest money animation in slot 2 is told to
            // hide.
            if (HideTime>0)
            {
                HideTime -= Time.deltaTime;
            }
            else
            {
                if (MoneyAnimations!=null&&MoneyAnimations.Length>=3)
                {
                    if (MoneyAnimations[2] != null)
                    {
                        MoneyAnimations[2].GetComponent<UIMoneyEffect_40000110>().HideObject();
                    }
                }
                HideTime = 3f;
            }

            //UpdateShotTarget
            if (FollowTargetFish != null && !FollowTargetFish.IsDead&&FollowTargetFish.IsCanHit)
            {
                if (FollowTargetCloneFishObj == null)
                {
                    SetLockFish(FollowTargetFish);
                }

                Vector3 TargetPos = GameUIManager_40000110.Instance.Parent_FirstUI.InverseTransformPoint(FollowTargetFish.transform.position);
                // The target's own z replaces the center's z, so the direction lies in the screen
                // plane; Vector3.Angle gives 0 to 180, with a fish to the right giving 0 (gun -90
                // when Direction <= 2) and one straight above giving 90 (gun 0).
                Vector3 Diection = (TargetPos - new Vector3(LocalTransCenterPos.x, LocalTransCenterPos.y, TargetPos.z)).normalized;
                float Angle = Vector3.Angle(Diection, Vector3.right);

                if (Direction <= 2)
                {
                    Parent_Gun.localEulerAngles = new Vector3(0f, 0f, Angle - 90f);
                }
                else
                {
                    Parent_Gun.localEulerAngles = new Vector3(0f, 0f, 90f - Angle);
                }

                Trans_Aim.position = FollowTargetFish.transform.position;
            }
            else if (FollowTargetCloneFishObj != null)
            {
                Destroy(FollowTargetCloneFishObj);
                Trans_Aim.gameObject.SetActive(false);
                Obj_ShotTarget.SetActive(false);

                if (IsMyGroup && FollowTargetFish != null)
                {
                    for (int i = 0; i < GameUIManager_40000110.Instance.PlayerGroups.Length; i++)
                    {
                        if (!GameUIManager_40000110.Instance.PlayerGroups[i].IsMyGroup && FollowTargetFish.Equals(GameUIManager_40000110.Instance.PlayerGroups[i].FollowTargetFish))
                        {
                            GameUIManager_40000110.Instance.PlayerGroups[i].Trans_Aim.gameObject.SetActive(true);
                        }
                    }
                }

                FollowTargetFish = null;


            }
            //UpdateShotTarget End
            if (ShotIntervalTime > 0f)
            {
                ShotIntervalTime -= Time.deltaTime;
            }

            // The reward templates stay visible for 4 seconds after the last ShowMoneyRewardEffect
            // call.
            if (MoneyRewardTime > 0f)
            {
                MoneyRewardTime -= Time.deltaTime;

                if (MoneyRewardTime <= 0f)
                {
                    Obj_SmallMoneyReward.SetActive(false);
                    Obj_BigMoneyReward.SetActive(false);
                }
            }

            if (MyFlashEffectTime > 0f)
            {
                MyFlashEffectTime -= Time.deltaTime;
                if (MyFlashEffectTime <= 0f)
                {
                    Effect_Flash.SetActive(false);
                }
            }

        }

        /// <summary>
        /// Writes the amount on the template before cloning, so the clone carries the number; the
        /// clone replays its position tween from the start and is destroyed after 5 seconds.
        /// </summary>
        public void ShowMoneyRewardEffect(int totalMoney, bool isBig)
        {

            if (isBig)
            {

                UILbl_BigMoneyReward.transform.FindChild("Label_Num").GetComponent<UILabel>().text = totalMoney.ToString();
                GameObject copyObj = Instantiate(Obj_BigMoneyReward) as GameObject;
                copyObj.transform.parent = Obj_BigMoneyReward.transform.parent;
                copyObj.transform.localScale = Obj_BigMoneyReward.transform.localScale;
                copyObj.transform.localPosition = Obj_BigMoneyReward.transform.localPosition;
                copyObj.SetActive(true);
                TweenPosition TpControl = copyObj.GetComponent<TweenPosition>();
                if (TpControl)
                {
                    TpControl.ResetToBeginning();
                    TpControl.PlayForward();
                }
                Destroy(copyObj, 5f);
            }
            else
            {
                UILbl_SmallMoneyReward.text = totalMoney.ToString();

                GameObject copyObj = Instantiate(Obj_SmallMoneyReward) as GameObject;
                copyObj.transform.parent = Obj_SmallMoneyReward.transform.parent;
                copyObj.transform.localScale = Obj_SmallMoneyReward.transform.localScale;
                copyObj.transform.localPosition = Obj_SmallMoneyReward.transform.localPosition;
                copyObj.SetActive(true);
                TweenPosition TpControl = copyObj.GetComponent<TweenPosition>();
                if (TpControl)
                {
                    TpControl.ResetToBeginning();
                    TpControl.PlayForward();
                }
                Destroy(copyObj, 5f);
            }
            MoneyRewardTime = 4f;
        }

        /// <summary>
        /// Newest animations enter at the highest free slot and move toward slot 0. Starting empty:
        /// A goes to slot 2, B to 1, C to 0. A fourth call D destroys A, shifts to [null, C, B] and
        /// puts D in slot 0.
        /// </summary>
        public void AddMoneyAnimation(int totalMoney, int rateNum, bool isUp)
        {
            HideTime = 3f;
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

            // Alternates on every call, so consecutive animations differ in colour flag.
            IsMoneyRed = !IsMoneyRed;
            GameObject obj;
            if (isUp)
            {
                obj = Instantiate(GameUIManager_40000110.Instance.MoneyAnimation_1) as GameObject;
            }
            else
            {
                obj = Instantiate(GameUIManager_40000110.Instance.MoneyAnimation_2) as GameObject;
            }
            bool isFindEmptyIndex = false;
            for (int i = 1; i <= 2; i++)
            {
                if (MoneyAnimations[i] != null)
                {
                    if (MoneyAnimations[i - 1])
                    {
                        Destroy(MoneyAnimations[i - 1]);
                    }
                    MoneyAnimations[i - 1] = obj;
                    isFindEmptyIndex = true;
                    break;
                }
            }

            if (!isFindEmptyIndex)
            {
                if (MoneyAnimations[2])
                {
                    Destroy(MoneyAnimations[2]);
                }
                MoneyAnimations[2] = obj;
            }

            // Re-parenting after the shift snaps each animation onto its slot anchor with an
            // identity local transform.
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


            obj.GetComponent<UIMoneyEffect_40000110>().InitData(totalMoney, rateNum, IsMoneyRed, isUp, this);
        }

        /// <summary>
        /// Removes the animation in the highest occupied slot of 2 and 1, then shifts the rest down
        /// one slot; [D, C, B] becomes [null, D, C]. An animation alone in slot 0 is never removed
        /// here.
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

        /// <summary>
        /// Returns the visible gun object so ShotGun can play its TweenPosition.
        /// </summary>
        public GameObject ChangeGunLevel(int gunLevel, bool isTwo)
        {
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
        /// Always destroys the old preview first. If the new target is not hittable, only the
        /// reference is stored, and Update builds the preview once the fish becomes hittable.
        /// </summary>
        public void SetLockFish(Fish_40000110 targetFish)
        {
            if (FollowTargetCloneFishObj != null)
            {

                Destroy(FollowTargetCloneFishObj);
            }

            if (targetFish != null && !targetFish.IsCanHit)
            {
                FollowTargetFish = targetFish;
                return;
            }
            else
            {
                // Before switching, the local panel restores other seats' aim markers that were
                // hidden for its previous target.
                if (IsMyGroup && FollowTargetFish != null)
                {
                    for (int i = 0; i < GameUIManager_40000110.Instance.PlayerGroups.Length; i++)
                    {
                        if (FollowTargetFish.Equals(GameUIManager_40000110.Instance.PlayerGroups[i].FollowTargetFish) && !GameUIManager_40000110.Instance.PlayerGroups[i].IsMyGroup)
                        {
                            GameUIManager_40000110.Instance.PlayerGroups[i].Trans_Aim.gameObject.SetActive(true);
                        }
                    }
                }
            }

            if (targetFish != null)
            {
                CMD_S_FishTrace copyFishTraceMsg;
                copyFishTraceMsg = new CMD_S_FishTrace();
                // Kinds 49 and 50 are shown in the preview as kinds 56 and 57; every other kind is
                // copied unchanged.
                if (targetFish.FishData.btFishKind == (byte)FishKind.FISH_KIND_49)
                    copyFishTraceMsg.btFishKind = (byte)FishKind.FISH_KIND_56;
                else if (targetFish.FishData.btFishKind == (byte)FishKind.FISH_KIND_50)
                    copyFishTraceMsg.btFishKind = (byte)FishKind.FISH_KIND_57;
                else
                    copyFishTraceMsg.btFishKind = targetFish.FishData.btFishKind;
                copyFishTraceMsg.FishKindGroup1 = targetFish.FishData.FishKindGroup1;
                copyFishTraceMsg.FishKindGroup2 = targetFish.FishData.FishKindGroup2;
                copyFishTraceMsg.FishKindGroup3 = targetFish.FishData.FishKindGroup3;
                copyFishTraceMsg.FishKindGroup4 = targetFish.FishData.FishKindGroup4;

                FollowTargetCloneFishObj = GameUIManager_40000110.Instance.CreateFish(copyFishTraceMsg, targetFish.FishPointList, (byte)FishMoveTypeRule.TYPE_11, false, false);

                if (FollowTargetCloneFishObj != null)
                {
                    Obj_ShotTarget.SetActive(true);
                    Trans_Aim.gameObject.SetActive(true);

                    // On a fish locked by both the local and a remote seat, only the local seat's
                    // aim marker stays visible.
                    if (IsMyGroup)
                    {
                        for (int i = 0; i < GameUIManager_40000110.Instance.PlayerGroups.Length; i++)
                        {
                            if (targetFish.Equals(GameUIManager_40000110.Instance.PlayerGroups[i].FollowTargetFish) && !GameUIManager_40000110.Instance.PlayerGroups[i].IsMyGroup)
                            {
                                GameUIManager_40000110.Instance.PlayerGroups[i].Trans_Aim.gameObject.SetActive(false);
                            }
                        }
                    }
                    else
                    {
                        if (targetFish.Equals(GameUIManager_40000110.Instance.MyPlayerGroup.FollowTargetFish))
                        {
                            Trans_Aim.gameObject.SetActive(false);
                        }

                    }

                    // The preview is made inert: no collider and no Fish_40000110 behaviour, so it
                    // stays fixed under Obj_ShotTarget.
                    FollowTargetCloneFishObj.collider.enabled = false;
                    FollowTargetCloneFishObj.GetComponent<Fish_40000110>().MyChildObj.SetActive(true);
                    FollowTargetCloneFishObj.GetComponent<Fish_40000110>().enabled = false;
                    FollowTargetCloneFishObj.transform.parent = Obj_ShotTarget.transform;
                    FollowTargetCloneFishObj.transform.localPosition = Vector3.zero;
                    // Special fish and ordinary fish are rotated differently; both are lowered 15
                    // units.
                    if (targetFish.IsSpecailFish(targetFish.FishData.btFishKind))
                    {
                        FollowTargetCloneFishObj.transform.localEulerAngles = new Vector3(0f, 90f, 0f);
                        FollowTargetCloneFishObj.transform.localPosition = new Vector3(FollowTargetCloneFishObj.transform.localPosition.x, FollowTargetCloneFishObj.transform.localPosition.y - 15f, FollowTargetCloneFishObj.transform.localPosition.z);
                    }
                    else
                    {
                        FollowTargetCloneFishObj.transform.localEulerAngles = new Vector3(-90f, 90f, 0f);
                        FollowTargetCloneFishObj.transform.localPosition = new Vector3(FollowTargetCloneFishObj.transform.localPosition.x, FollowTargetCloneFishObj.transform.localPosition.y - 15f, FollowTargetCloneFishObj.transform.localPosition.z);
                    }

                    FollowTargetCloneFishObj.GetComponent<Fish_40000110>().SetTargetFishScale();
                }
            }
            else
            {
                Trans_Aim.gameObject.SetActive(false);
                Obj_ShotTarget.SetActive(false);

            }


            // Assigned last because the loops above compare against the previous FollowTargetFish.
            FollowTargetFish = targetFish;
        }

        public void SetPower(byte flag)
        {
            // Any nonzero flag shows the power sprite, so flag 2 shows it while the guns keep
            // their A sprites.
            PowerFlag = flag;
            bool isActive = flag == 0 ? false : true;
            UISprite_Power.gameObject.SetActive(isActive);
        }
        /// <summary>
        /// Flag 1 switches both gun sprites to the B variants and sets the power sprite; any other
        /// value restores the A variants and leaves the power sprite's name as it was.
        /// </summary>
        public byte PowerFlag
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
        /// <summary>
        /// Applies a signed delta and clamps at zero; money 5 with delta -10 leaves 0.
        /// </summary>
        public void ChangeMoney(int money)
        {

            UserInfo.iMoney += money;

            if (UserInfo.iMoney < 0)
            {
                UserInfo.iMoney = 0;
            }
            //Edit Local Data
            UpDateUserInfo();
        }

        /// <summary>
        /// The shot cost equals gunLevel and is charged before the throttle check, so a remote shot
        /// dropped within 0.04 seconds of the previous one still costs money but spawns no bullet.
        /// </summary>
        public void ShotGun(bool isTwo, ushort bulletID, int gunLevel, float zRotation, bool JiQiRen, byte ChairID)
        {
            ChangeMoney(-gunLevel);
            if (!IsMyGroup)
            {
                if (ShotIntervalTime > 0f)
                {
                    return;
                }
                else
                {
                    ShotIntervalTime = 0.04f;
                }
            }

            Transform BulletTrans;
            GameObject copyObj = ChangeGunLevel(gunLevel, isTwo);
            TweenPosition TpControl = copyObj.GetComponent<TweenPosition>();
            // PowerFlag 1 spawns blue bullets, 2 red, and any other value the normal type, for the
            // chosen barrel style.
            if (isTwo)
            {
                if (PowerFlag == 1)
                {
                    BulletTrans = GamePoolManager_40000110.Instance.BulletSpawnPool.Spawn(GamePoolManager_40000110.Instance.Trans_BulletBlue_2);
                }
                else if (PowerFlag == 2)
                {
                    BulletTrans = GamePoolManager_40000110.Instance.BulletSpawnPool.Spawn(GamePoolManager_40000110.Instance.Trans_BulletRed_2);
                }
                else
                {
                    BulletTrans = GamePoolManager_40000110.Instance.BulletSpawnPool.Spawn(GamePoolManager_40000110.Instance.Trans_Bullet_2);
                }
                UISpriteAni_Boom.enabled = true;
                UISpriteAni_Boom.ResetToBeginning();
            }
            else
            {
                if (PowerFlag == 1)
                {
                    BulletTrans = GamePoolManager_40000110.Instance.BulletSpawnPool.Spawn(GamePoolManager_40000110.Instance.Trans_BulletBlue_3);
                }
                else if (PowerFlag == 2)
                {
                    BulletTrans = GamePoolManager_40000110.Instance.BulletSpawnPool.Spawn(GamePoolManager_40000110.Instance.Trans_BulletRed_3);
                }
                else
                {
                    BulletTrans = GamePoolManager_40000110.Instance.BulletSpawnPool.Spawn(GamePoolManager_40000110.Instance.Trans_Bullet_3);
                }
                UISpriteAni_Boom2.enabled = true;
                UISpriteAni_Boom2.ResetToBeginning();
            }



            // Bullets are forced to z = 0 whatever the muzzle's depth.
            BulletTrans.position = new Vector3(Trans_BulletPosition.position.x, Trans_BulletPosition.position.y, 0f);
            BulletTrans.eulerAngles = Trans_BulletPosition.eulerAngles;
            BulletTrans.localScale = Vector3.one;
            TpControl.enabled = true;
            TpControl.ResetToBeginning();
            TpControl.PlayForward();
            Bullet_40000110 BulletScript = BulletTrans.GetComponent<Bullet_40000110>();
            // When a fish is locked, Update already aims the gun, so the server's rotation is
            // applied only without a lock.
            if (FollowTargetFish == null)
            {
                Parent_Gun.localEulerAngles = new Vector3(0f, 0f, zRotation);
            }
            // With a duplicate ID the first bullet stays tracked; the new one is still initialised
            // but is not in DicBullets.
            if (!DicBullets.ContainsKey(bulletID))
            {
                DicBullets.Add(bulletID, BulletScript);
            }

            Vector3 ScreenLocalPos = GamePoolManager_40000110.Instance.BulletSpawnPool.transform.InverseTransformPoint(Trans_BulletPosition.position);
            BulletScript.InitData(FollowTargetFish, this, ScreenLocalPos, IsMyGroup, bulletID, PowerFlag, isTwo, JiQiRen, ChairID);
            // Over the cap, a randomly chosen tracked bullet is destroyed; with a cap of 20, the
            // 21st entry triggers one removal.
            if (DicBullets.Count > GameManager_40000110.Instance.ConfigData.nBulletCountInSereen)
            {
                List<ushort> KeyList = new List<ushort>(DicBullets.Keys);
                ushort keyVal = KeyList[Random.Range(0, KeyList.Count)];

                DicBullets[keyVal].DestroyBullet();
            }

        }
    }
}
