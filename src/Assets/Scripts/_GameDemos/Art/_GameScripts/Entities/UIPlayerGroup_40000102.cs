/*
 * Drives one seat's player panel: the nickname and money display, the gun model, the aim marker,
 * firing bullets from pools, the locked target fish, and stacked win animations. Init must run
 * first. It hides everything, allocates MoneyAnimations and caches the gun position in
 * Parent_FirstUI space. ShowUserInfo then fills the panel for a player. Each frame, Update re-aims
 * the gun at the locked fish and resizes the aim line. It drops the lock once the fish dies or can
 * no longer be hit, and counts down the shot, reward and flash timers. Seats coordinate through
 * the manager's PlayerGroups, so only the local player's marker shows on a fish that several seats
 * have locked.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Game_40000102
{
    public class UIPlayerGroup_40000102 : MonoBehaviour
    {
        public GameObject Obj_ShotTarget;
        public GameObject Obj_BigMoneyReward;
        public GameObject Obj_SmallMoneyReward;
        public GameObject Obj_EXPLevelGroup;
        public GameObject Obj_UpEXPLevelAni;

        public Transform Parent_Gun;
        public Transform Trans_BulletPosition;
        public Transform Trans_Center;

        public GameObject[] Obj_GunTwos;
        public GameObject[] Obj_GunThrees;
        public GameObject[] Obj_PaoZhuos;
        public GameObject[] Obj_Effect_Flashs;

        public UISpriteAnimation UISpriteAni_Boom;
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
        public UITexture UITexture_Aim;
        public UISprite UISprite_Power;

        public UIButton UIBtn_Minus;
        public UIButton UIBtn_Add;
        /// <summary>
        /// True only for the local player's seat. It gates the gun-level buttons, the flash effect,
        /// the settlement money callback and whether shots are throttled.
        /// </summary>
        [HideInInspector]
        public bool IsMyGroup;
        /// <summary>
        /// The fish this seat has locked. Update clears it after the lock visuals existed and the
        /// fish has died or become unhittable.
        /// </summary>
        [HideInInspector]
        public Fish_40000102 FollowTargetFish;

        public SUserBaseInfo UserInfo;

        /// <summary>
        /// A frozen copy of the locked fish shown inside Obj_ShotTarget. Update treats its presence
        /// as "lock visuals are on", so it must be destroyed whenever the lock changes.
        /// </summary>
        private GameObject FollowTargetCloneFishObj;

        /// <summary>
        /// Bullets fired from this seat, keyed by bullet ID. ShowUserInfo replaces the dictionary,
        /// and a repeated ID keeps its first entry.
        /// </summary>
        [HideInInspector]
        public Dictionary<ushort, Bullet_40000102> DicBullets = new Dictionary<ushort, Bullet_40000102>();
        public Transform[] Parent_MoneyAnimations;
        /// <summary>
        /// Only slots 0 to 2 are used, with 0 holding the newest win animation, even though Init
        /// allocates five.
        /// </summary>
        [HideInInspector]
        public GameObject[] MoneyAnimations;


        private float MoneyRewardTime = 0;
        private float MyFlashEffectTime = 0;
        private bool IsMoneyRed = false;
        /// <summary>
        /// 0 means no power shot. 1 and 2 select the power icon sprite and the blue or red bullet
        /// prefabs.
        /// </summary>
        private byte _PowerFlag = 0;
        /// <summary>
        /// Values of 2 or less and values above 2 use mirrored gun-angle formulas in
        /// SetParentGunEulerAngle.
        /// </summary>
        public int Direction;
        public Vector3 LocalTransCenterPos;
        /// <summary>
        /// Minimum gap between shots from other players' seats, counted down in Update.
        /// </summary>
        private float ShotIntervalTime = 0;

        [HideInInspector]
        public int HelJiQiRen_ID;

        void Start()
        {

        }

        /// <summary>
        /// HideAllUI runs before the object is deactivated so the panel starts hidden.
        /// LocalTransCenterPos is cached once, so the gun is assumed not to move after Init.
        /// </summary>
        public void Init()
        {
            HideAllUI();
            gameObject.SetActive(false);
            MoneyAnimations = new GameObject[5];
            LocalTransCenterPos = GameUIManager_40000102.Instance.Parent_FirstUI.InverseTransformPoint(Parent_Gun.position);
        }

        /// <summary>
        /// Also binds the two gun-level buttons. EventDelegate.Set replaces the existing click
        /// list, so calling this again does not stack handlers.
        /// </summary>
        private void HideAllUI()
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

            if (UIBtn_Minus != null)
            {
                UIBtn_Minus.gameObject.SetActive(false);
                EventDelegate.Set(UIBtn_Minus.onClick, OnBtnMinusGunLevelPress);
            }
            if (UIBtn_Add != null)
            {
                UIBtn_Add.gameObject.SetActive(false);
                EventDelegate.Set(UIBtn_Add.onClick, OnBtnAddGunLevelPress);
            }

        }

        /// <summary>
        /// Each activation re-syncs the gun-level buttons with IsMyGroup.
        /// </summary>
        void OnEnable()
        {
            StartCoroutine(SetButtonOff());
        }


        /// <summary>
        /// Waiting one physics step lets IsMyGroup be set after activation in the same frame before
        /// the buttons are shown or hidden.
        /// </summary>
        IEnumerator SetButtonOff()
        {
            yield return new WaitForFixedUpdate();
            if (!IsMyGroup)
            {
                Debug.LogError("被设置为空");
                if (UIBtn_Minus)
                {
                    UIBtn_Minus.gameObject.SetActive(false);
                }
                if (UIBtn_Add)
                {
                    UIBtn_Add.gameObject.SetActive(false);
                }
            }
            else
            {
                Debug.LogError("打开");
                if (UIBtn_Minus)
                {
                    UIBtn_Minus.gameObject.SetActive(true);
                }
                if (UIBtn_Add)
                {
                    UIBtn_Add.gameObject.SetActive(true);
                }
            }
        }

        void OnBtnMinusGunLevelPress()
        {
            GameUIManager_40000102.Instance.ChangeGunLevel(false);
        }

        void OnBtnAddGunLevelPress()
        {
            GameUIManager_40000102.Instance.ChangeGunLevel(true);
        }

        /// <summary>
        /// The gun model index comes from the player's VIP level. Without config data, only the
        /// turret base is shown. With config data, the label shows the first cannon level, and the
        /// first show count picks the two-barrel model when it equals 2, otherwise the three-barrel
        /// model. The local seat's aim label is zero-padded, so desk station 2 shows "03" for the
        /// local player and "3" for others. The local seat also starts a 10 second flash.
        /// </summary>
        public void ShowUserInfo(SUserBaseInfo userInfo, bool isMy)
        {
            HideAllUI();
            UserInfo = userInfo;
            DicBullets = new Dictionary<ushort, Bullet_40000102>();
            int gunLevel = GameUIManager_40000102.Instance.GetGunLevelByVIPLevel(UserInfo.iVipLevel);
            Obj_PaoZhuos[gunLevel].SetActive(true);
            if (GameManager_40000102.Instance.HasReceiveConfigData)
            {
                UILbl_GunLevel.text = GameManager_40000102.Instance.ConfigData.nCannonLevelValList[0].ToString();
                if (GameManager_40000102.Instance.ConfigData.nCannonShowNumList[0] == 2)
                {
                    Obj_GunTwos[gunLevel].SetActive(true);
                }
                else
                {
                    Obj_GunThrees[gunLevel].SetActive(true);
                }
                ShowExpInfo();
            }

            UILbl_LeftBullet.text = userInfo.iMoney.ToString();
            UILbl_NickName.text = userInfo.szNickName;
            PowerFlag = 0;
            MyFlashEffectTime = 0;
            IsMyGroup = false;
            if (isMy)
            {
                MyFlashEffectTime = 10;
                IsMyGroup = true;
                Obj_Effect_Flashs[gunLevel].SetActive(true);
                Trans_Aim.GetComponent<UISprite>().spriteName = "Aim_Green";
                UITexture_Aim.mainTexture = GameUIManager_40000102.Instance.Texture_AimGreen;
                UILbl_Aim.text = "0" + (UserInfo.iDeskStation + 1);
                UIBtn_Minus.gameObject.SetActive(true);
                UIBtn_Add.gameObject.SetActive(true);
            }
            else
            {
                UILbl_Aim.text = (UserInfo.iDeskStation + 1).ToString();
                UITexture_Aim.mainTexture = GameUIManager_40000102.Instance.Texture_AimBlue;
                Trans_Aim.GetComponent<UISprite>().spriteName = "Aim_Blue";
            }
        }

        public void ShowExpInfo()
        {
        }

        /// <summary>
        /// Must be run with StartCoroutine. On an upgrade it plays the level-up animation for 2
        /// seconds before ShowExpInfo; otherwise ShowExpInfo runs immediately.
        /// </summary>
        public IEnumerator UpdateExpLevel(MSG_GR_UpdateLevel updateLevelMsg)
        {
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

        /// <summary>
        /// Both points are in Parent_FirstUI space with the same z, so the direction lies in the XY
        /// plane. Vector3.Angle gives an unsigned 0 to 180 degree angle from +x. For a fish
        /// straight above the gun the angle is 90, giving a z rotation of 0. For a fish to the
        /// right it is 0, giving -90 when Direction is 2 or less and +90 otherwise.
        /// FollowTargetFish must not be null.
        /// </summary>
        private void SetParentGunEulerAngle()
        {
            Vector3 podingyidian = GameUIManager_40000102.Instance.Parent_FirstUI.InverseTransformPoint(FollowTargetFish.transform.position);
            Vector3 podingyidian2 = new Vector3(LocalTransCenterPos.x, LocalTransCenterPos.y, podingyidian.z);//这个为了算角度
            Vector3 direction = (podingyidian - podingyidian2).normalized;
            float angle = Vector3.Angle(direction, Vector3.right);
            if (Direction <= 2)
            {
                Parent_Gun.localEulerAngles = new Vector3(0, 0, angle - 90);
            }
            else
            {
                Parent_Gun.localEulerAngles = new Vector3(0, 0, 90 - angle);
            }
        }

        /// <summary>
        /// Runs the lock and aim logic first, then the timers. The lock and aim logic turns the
        /// gun, sizes the aim line, and releases a dead or unhittable target.
        /// </summary>
        void Update()
        {
            if (FollowTargetFish != null && !FollowTargetFish.IsDead && FollowTargetFish.IsCanHit)
            {
                // A lock recorded while the fish was unhittable has no clone yet, so the visuals
                // are built on the first frame the fish becomes hittable.
                if (FollowTargetCloneFishObj == null)
                {
                    SetLockFish(FollowTargetFish);
                }

                SetParentGunEulerAngle();

                Vector3 fishPosition = FollowTargetFish.GetFishLocalPosition();
                Vector3 pp = GameUIManager_40000102.Instance.Parent_FirstUI.InverseTransformPoint(Parent_Gun.position);
                pp = new Vector3(pp.x, pp.y, fishPosition.z);
                int distance = (int)(fishPosition - pp).magnitude ;

                // Integer division turns the distance into whole 52-unit segments. For example, a
                // distance of 300 gives 275 / 52 = 5, minus 1 is 4, so the width is 208. Any
                // distance below 129 gives a width of 0.
                int width = (distance - 25) / 52-1;

                if (width > 0)
                {
                    UITexture_Aim.width = width * 52;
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
                if (IsMyGroup && FollowTargetFish != null)
                {
                    for (int i = 0; i < GameUIManager_40000102.Instance.PlayerGroups.Length; i++)
                    {
                        if (!GameUIManager_40000102.Instance.PlayerGroups[i].IsMyGroup && FollowTargetFish.Equals(GameUIManager_40000102.Instance.PlayerGroups[i].FollowTargetFish))
                        {
                            GameUIManager_40000102.Instance.PlayerGroups[i].Trans_Aim.gameObject.SetActive(true);
                        }
                    }
                }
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
        /// Only one of the big or small reward panels is visible at a time. Update hides both 5
        /// seconds after the last call.
        /// </summary>
        public void ShowMoneyRewardEffect(int totalMoney, bool isBig)
        {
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
        /// Keeps at most three win stacks. The one in slot 2 is destroyed, the others shift one
        /// slot older, and the new clone goes into slot 0. Each stack is then reparented to its
        /// matching Parent_MoneyAnimations anchor with its transform reset. IsMoneyRed flips on
        /// every call, so consecutive stacks alternate red and green boxes.
        /// </summary>
        public void AddMoneyAnimation(int totalMoney, int rateNum, bool isUp)
        {
            if (MoneyAnimations[2] != null)
            {
                Destroy(MoneyAnimations[2]);
            }

            // The byte loop stops after i = 1, because the decrement to 0 fails the i >= 1 test,
            // so it never wraps below zero.
            for (byte i = 2; i >= 1; i--)
            {
                MoneyAnimations[i] = MoneyAnimations[i - 1];
            }
            GameObject clonePrefab;
            if (isUp)
            {
                clonePrefab = Instantiate(GameUIManager_40000102.Instance.MoneyAnimation_1) as GameObject;
            }
            else
            {
                clonePrefab = Instantiate(GameUIManager_40000102.Instance.MoneyAnimation_2) as GameObject;
            }
            if (clonePrefab != null)
            {
                MoneyAnimations[0] = clonePrefab.gameObject;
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
                UIMoneyEffect_40000102 moneyEffect = clonePrefab.GetComponent<UIMoneyEffect_40000102>();
                if (moneyEffect == null)
                {
                    moneyEffect = clonePrefab.AddComponent<UIMoneyEffect_40000102>();
                }
                moneyEffect.InitData(totalMoney, rateNum, IsMoneyRed, isUp);
            }
            else
            {
                Debug.LogError("9999999999999999999999999999");
            }
        }

        /// <summary>
        /// Shows the two-barrel or three-barrel model for this player's VIP-derived gun index and
        /// hides the other one. It returns the shown object so ShotGun can play its recoil tween.
        /// </summary>
        public GameObject ChangeGunLevel(int bulletLevel, bool isTwo)
        {
            UILbl_GunLevel.text = bulletLevel.ToString();
            int gunLevel = GameUIManager_40000102.Instance.GetGunLevelByVIPLevel(UserInfo.iVipLevel);

            if (isTwo)
            {
                Obj_GunTwos[gunLevel].SetActive(true);
                Obj_GunThrees[gunLevel].SetActive(false);
                return Obj_GunTwos[gunLevel];
            }
            else
            {
                Obj_GunThrees[gunLevel].SetActive(true);
                Obj_GunTwos[gunLevel].SetActive(false);
                return Obj_GunThrees[gunLevel];
            }
        }

        /// <summary>
        /// A fish that cannot be hit yet is only recorded, and Update builds the visuals once it
        /// becomes hittable. Before switching, the local seat restores other seats' markers on the
        /// previously locked fish. A null target hides the lock visuals and clears the lock.
        /// </summary>
        public void SetLockFish(Fish_40000102 targetFish)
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

            if (IsMyGroup && FollowTargetFish != null)
            {
                for (int i = 0; i < GameUIManager_40000102.Instance.PlayerGroups.Length; i++)
                {
                    if (FollowTargetFish.Equals(GameUIManager_40000102.Instance.PlayerGroups[i].FollowTargetFish) && !GameUIManager_40000102.Instance.PlayerGroups[i].IsMyGroup)
                    {
                        GameUIManager_40000102.Instance.PlayerGroups[i].Trans_Aim.gameObject.SetActive(true);
                    }
                }
            }

            if (targetFish != null)
            {
                // The clone is a display copy. Its collider and fish script are disabled below so
                // it neither moves nor takes hits, and it is posed inside Obj_ShotTarget according
                // to fish kind.
                FollowTargetCloneFishObj = GameUIManager_40000102.Instance.CreateFish(targetFish.FishData, targetFish.FishPointList, 215, false, false);
                if (FollowTargetCloneFishObj != null)
                {
                    Obj_ShotTarget.SetActive(true);
                    Trans_Aim.gameObject.SetActive(true);
                    UITexture_Aim.gameObject.SetActive(true);

                    // Whichever seat locks a fish last, only the local player's marker stays
                    // visible when the local player shares the target.
                    if (IsMyGroup)
                    {
                        for (int i = 0; i < GameUIManager_40000102.Instance.PlayerGroups.Length; i++)
                        {
                            if (targetFish.Equals(GameUIManager_40000102.Instance.PlayerGroups[i].FollowTargetFish) && !GameUIManager_40000102.Instance.PlayerGroups[i].IsMyGroup)
                            {
                                GameUIManager_40000102.Instance.PlayerGroups[i].Trans_Aim.gameObject.SetActive(false);
                            }
                        }
                    }
                    else
                    {
                        if (targetFish.Equals(GameUIManager_40000102.Instance.MyPlayerGroup.FollowTargetFish))
                        {
                            Trans_Aim.gameObject.SetActive(false);
                        }
                    }


                    FollowTargetCloneFishObj.collider.enabled = false;
                    FollowTargetCloneFishObj.GetComponent<Fish_40000102>().MyChildObj.SetActive(true);
                    FollowTargetCloneFishObj.GetComponent<Fish_40000102>().enabled = false;
                    FollowTargetCloneFishObj.transform.parent = Obj_ShotTarget.transform;
                    FollowTargetCloneFishObj.transform.localPosition = Vector3.zero;
                    if (targetFish.IsSpecailFish(targetFish.FishData.btFishKind))
                    {
                        FollowTargetCloneFishObj.transform.localEulerAngles = new Vector3(0, 90, 0);
                    }
                    else if (targetFish.FishData.btFishKind == 27)
                    {
                        FollowTargetCloneFishObj.GetComponent<Fish_40000102>().UISprite_Fishs[0].transform.localEulerAngles = new Vector3(0, 90, 0);
                    }
                    else
                    {
                        FollowTargetCloneFishObj.transform.localEulerAngles = new Vector3(-90, 90, 0);
                    }
                    FollowTargetCloneFishObj.GetComponent<Fish_40000102>().SetTargetFishScale();
                }
            }
            else
            {
                Trans_Aim.gameObject.SetActive(false);
                UITexture_Aim.gameObject.SetActive(false);
                Obj_ShotTarget.SetActive(false);
            }
            FollowTargetFish = targetFish;
        }

        /// <summary>
        /// Any nonzero flag shows the power icon. The PowerFlag setter picks its sprite for flags 1
        /// and 2.
        /// </summary>
        public void SetPower(byte flag)
        {
            PowerFlag = flag;
            bool isShow = flag != 0 ? true : false;
            UISprite_Power.gameObject.SetActive(isShow);
        }

        /// <summary>
        /// Money is clamped at zero. Only the local seat reports the new total through the
        /// settlement callback, and only if that callback is set.
        /// </summary>
        public void ChangeMoney(int money)
        {
            UserInfo.iMoney += money;
            if (UserInfo.iMoney < 0)
            {
                UserInfo.iMoney = 0;
            }
            if (IsMyGroup)
            {
                if (Game_Fish.UISettlement.ReSetMyMoney != null)
                {
                    Game_Fish.UISettlement.ReSetMyMoney(UserInfo.iMoney);
                }
            }
            UILbl_LeftBullet.text = UserInfo.iMoney.ToString();
        }

        /// <summary>
        /// The shot cost is deducted before the throttle check, so a throttled shot from another
        /// seat still lowers the displayed money. The gun aims at the locked fish if it is alive
        /// and hittable, otherwise it uses the given zRotation.
        /// </summary>
        public void ShotGun(bool isTwo, ushort bulletID, int gunLevel, float zRotation, bool JiQiRen, byte ChairID)
        {
            ChangeMoney(-gunLevel);
            if (!IsMyGroup)
            {//防止高并发 只同时发射一个炮弹
                if (ShotIntervalTime > 0)
                    return;
                ShotIntervalTime = 0.04f;
            }

            GameObject goGun = ChangeGunLevel(gunLevel, isTwo);
            TweenPosition tweenP = goGun.GetComponent<TweenPosition>();

            if (FollowTargetFish != null && !FollowTargetFish.IsDead&&FollowTargetFish.IsCanHit)
                SetParentGunEulerAngle();
            else
                Parent_Gun.localEulerAngles = new Vector3(0, 0, zRotation);

            Transform trans_bullet;

            // The bullet prefab is chosen by barrel count and power flag: 1 gives blue, 2 gives
            // red, and any other value gives the normal bullet.
            if (isTwo)
            {
                if (PowerFlag == 1)
                {
                    trans_bullet = GamePoolManager_40000102.Instance.BulletSpawnPool.Spawn(GamePoolManager_40000102.Instance.Trans_BulletBlue_2);
                }
                else if (PowerFlag == 2)
                {
                    trans_bullet = GamePoolManager_40000102.Instance.BulletSpawnPool.Spawn(GamePoolManager_40000102.Instance.Trans_BulletRed_2);
                }
                else
                {
                    trans_bullet = GamePoolManager_40000102.Instance.BulletSpawnPool.Spawn(GamePoolManager_40000102.Instance.Trans_Bullet_2);
                }
            }
            else
            {
                if (PowerFlag == 1)
                {
                    trans_bullet = GamePoolManager_40000102.Instance.BulletSpawnPool.Spawn(GamePoolManager_40000102.Instance.Trans_BulletBlue_3);
                }
                else if (PowerFlag == 2)
                {
                    trans_bullet = GamePoolManager_40000102.Instance.BulletSpawnPool.Spawn(GamePoolManager_40000102.Instance.Trans_BulletRed_3);
                }
                else
                {
                    trans_bullet = GamePoolManager_40000102.Instance.BulletSpawnPool.Spawn(GamePoolManager_40000102.Instance.Trans_Bullet_3);
                }
            }

            if (trans_bullet != null)
            {
                // The z coordinate is forced to 0 so the bullet sits on the play plane whatever
                // the muzzle's depth.
                trans_bullet.position = new Vector3(Trans_BulletPosition.position.x, Trans_BulletPosition.position.y, 0);
                trans_bullet.eulerAngles = Trans_BulletPosition.eulerAngles;
                trans_bullet.localScale = Vector3.one;
                tweenP.enabled = true;
                tweenP.ResetToBeginning();
                tweenP.PlayForward();
                UISpriteAni_Boom.enabled = true;
                UISpriteAni_Boom.ResetToBeginning();
                Bullet_40000102 bullet = trans_bullet.GetComponent<Bullet_40000102>();
                // With a repeated ID the dictionary keeps the earlier bullet, but the new one is
                // still initialised and flies.
                if (!DicBullets.ContainsKey(bulletID))
                {
                    DicBullets.Add(bulletID, bullet);
                }
            Vector3 bulletPosition = GamePoolManager_40000102.Instance.BulletSpawnPool.transform.InverseTransformPoint(Trans_BulletPosition.position);
            bullet.InitData(FollowTargetFish, this, bulletPosition, IsMyGroup, bulletID, PowerFlag, isTwo, JiQiRen, ChairID);

                // Once this seat has more bullets than the configured on-screen limit, a randomly
                // chosen one, possibly the bullet just fired, is destroyed.
                if (DicBullets.Count > GameManager_40000102.Instance.ConfigData.nBulletCountInSereen)
                {
                    List<ushort> keys = new List<ushort>(DicBullets.Keys);
                    ushort randomBulletID = keys[Random.Range(0, keys.Count)];
                    DicBullets[randomBulletID].DestroyBullet();
                }
            }
        }

        /// <summary>
        /// Setting 1 or 2 swaps the power icon sprite. Other values leave the sprite as it was, and
        /// SetPower hides the icon for 0.
        /// </summary>
        byte PowerFlag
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
    }
}
