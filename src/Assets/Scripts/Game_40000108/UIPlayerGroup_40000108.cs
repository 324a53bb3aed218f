/*
 * Drives one seat's player panel in a fishing game. It shows the player's name, money, cannon
 * level and aim marker, fires pooled bullets, plays reward and money-stack animations, and keeps a
 * locked target fish. Init must run first: it hides everything, creates the three money-animation
 * slots and caches the panel centre in the local space of the manager's first UI parent.
 * ShowUserInfo then fills the panel for a seated player and picks the look for the local seat or
 * for another seat. Update runs several countdown timers and, while a locked fish is alive and
 * hittable, turns the gun toward it and moves the aim marker onto it. Lock display is shared
 * across all seat panels through the manager's PlayerGroups, so another seat's aim marker is
 * hidden while the local player has locked the same fish.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Game_40000108
{
    /// <summary>
    /// One instance per seat; GameUIManager_40000108 reaches them through PlayerGroups, and
    /// MyPlayerGroup refers to the local player's panel.
    /// </summary>
    public class UIPlayerGroup_40000108 : MonoBehaviour
    {
        public GameObject Effect_Flash;

        public GameObject Obj_Gun_Two;

        public GameObject Obj_Gun_Three;

        // 锁定对象
        public GameObject Obj_ShotTarget;

        public GameObject Obj_BigMoneyReward;

        public GameObject Obj_SmallMoneyReward;

        // 经验等级
        public GameObject Obj_EXPLevelGroup;

        public GameObject Obj_UpEXPLevelAni;

        public Transform Parent_Gun;

        public Transform Trans_BulletPosition;

        public Transform Trans_Center;

        /// <summary>
        /// Fire animation replayed by ShotGun for two-barrel shots; UISpriteAni_Boom2 below is the
        /// three-barrel one.
        /// </summary>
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

        /// <summary>
        /// Seconds left before the oldest money animation, in slot 2, is told to hide.
        /// AddMoneyAnimation resets it to 3, so the stack stays up while rewards keep arriving.
        /// </summary>
        private float HideTime = 3f;

        /// <summary>
        /// 玩家数据
        /// </summary>
        public SUserBaseInfo UserInfo;

        /// <summary>
        /// 是不是我的位置
        /// </summary>
        [HideInInspector]
        public bool IsMyGroup = false;

        /// <summary>
        /// 锁定鱼
        /// </summary>
        [HideInInspector]
        public Fish_40000108 FollowTargetFish;
        /// <summary>
        /// A non-colliding copy of the locked fish, with its fish script disabled, shown inside
        /// Obj_ShotTarget. Update uses its presence to tell whether a lock is on display and must
        /// be torn down.
        /// </summary>
        private GameObject FollowTargetCloneFishObj;

        /// <summary>
        /// One anchor per money-animation slot, indexed in step with MoneyAnimations, so it needs
        /// at least three entries.
        /// </summary>
        public Transform[] Parent_MoneyAnimations;

        /// <summary>
        /// 金币特效
        /// </summary>
        [HideInInspector]
        public GameObject[] MoneyAnimations;

        /// <summary>
        /// 子弹对象
        /// </summary>
        [HideInInspector]
        public Dictionary<ushort, Bullet_40000108> DicBullets = new Dictionary<ushort, Bullet_40000108>();
        /// <summary>
        /// Seconds left before both reward-popup templates are hidden. ShowMoneyRewardEffect sets
        /// it to 4.
        /// </summary>
        private float MoneyRewardTime = 0;
        /// <summary>
        /// Seconds left on the own-seat flash. ShowUserInfo sets 10 for the local player and 0 for
        /// others.
        /// </summary>
        private float MyFlashEffectTime = 0;
        /// <summary>
        /// Flipped on every AddMoneyAnimation call, so consecutive money animations alternate the
        /// flag passed to InitData.
        /// </summary>
        private bool IsMoneyRed = false;

        void Start()
        {
        }

        /// <summary>
        /// Must run before Update, which reads MoneyAnimations[2] every frame and needs the array
        /// created here. LocalTransCenterPos becomes the origin Update aims from.
        /// </summary>
        public void Init()
        {
            HideAllUI();
            gameObject.SetActive(false);
            MoneyAnimations = new GameObject[3];
            LocalTransCenterPos = GameUIManager_40000108.Instance.Parent_FirstUI.InverseTransformPoint(Trans_Center.position);
        }

        /// <summary>
        /// Resets every optional element to hidden, including BaoJi_Object and the two-barrel fire
        /// animation. It is called from Init and again by ShowUserInfo, so nothing from a previous
        /// occupant stays visible.
        /// </summary>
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
            // Every time the panel is enabled, the side buttons are re-evaluated one physics step
            // later.
            StartCoroutine(SetButtonOff());
        }
        /// <summary>
        /// Waits one fixed update before reading IsMyGroup, so the flag includes any assignment
        /// made after activation. Both ChangeGunShoot_40000108 buttons are shown only on the local
        /// player's panel and hidden on every other one; a missing button is skipped.
        /// </summary>
        IEnumerator SetButtonOff()
        {
            yield return new WaitForFixedUpdate();
            if (IsMyGroup == false)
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
        /// <summary>
        /// 显示玩家信息
        /// </summary>
        public void ShowUserInfo(SUserBaseInfo userInfo, bool isMy)
        {
            // Seats 0 to 5 each get their own gold-box sprite by index, so seat 3 uses
            // "UI_PlayerGoldBox_3". Any other seat value falls back to the seat 0 sprite.
            if (userInfo.iDeskStation >= 0 && userInfo.iDeskStation < 6)
            {
                transform.FindChild("GoldBox").GetComponent<UISprite>().spriteName = "UI_PlayerGoldBox_" + userInfo.iDeskStation;
            }
            else
            {
                transform.FindChild("GoldBox").GetComponent<UISprite>().spriteName = "UI_PlayerGoldBox_0";
            }
            HideAllUI();
            UserInfo = userInfo;
            // A new dictionary drops the previous occupant's bullet entries without touching those
            // bullet objects.
            DicBullets = new Dictionary<ushort, Bullet_40000108>();
            // Without config data, the gun label and gun models stay as HideAllUI left them. With
            // it, the first cannon level is shown, and the first show-number picks the gun model:
            // 2 gives the two-barrel gun, any other value the three-barrel one.
            if (GameManager_40000108.Instance.HasReceiveConfigData)
            {
                UILbl_GunLevel.text = GameManager_40000108.Instance.ConfigData.nCannonLevelValList[0].ToString();
                if (GameManager_40000108.Instance.ConfigData.nCannonShowNumList[0] == 2)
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
            // Assigned through the property, so the gun sprites are also reset to the A set.
            PowerFlag = 0;
            MyFlashEffectTime = 0;
            IsMyGroup = false;
            Effect_Flash.SetActive(false);
            // The local player's aim label gets a leading zero, so seat index 2 shows "03", while
            // other seats show "3".
            if (isMy)
            {
                MyFlashEffectTime = 10;
                IsMyGroup = true;
                Effect_Flash.SetActive(true);
                Trans_Aim.GetComponent<UISprite>().spriteName = "Aim_Green";
                UILbl_Aim.text = "0" + (UserInfo.iDeskStation + 1);
            }
            else
            {
                UILbl_Aim.text = (UserInfo.iDeskStation + 1).ToString();
                Trans_Aim.GetComponent<UISprite>().spriteName = "Aim_Blue";
            }
        }
        /// <summary>
        /// 更新玩家金币
        /// </summary>
        public void UpDateUserInfo()
        {
            // The BaoJi_Object is shown only when money is strictly above the config's
            // iTipBaoJiMoney. For the local player, the settlement's ReSetMyMoney callback
            // receives the new total when one is registered.
            UILbl_LeftBullet.text = UserInfo.iMoney.ToString();
            if (UserInfo.iMoney > GameManager_40000108.Instance.ConfigData.iTipBaoJiMoney)
            {
                BaoJi_Object.SetActive(true);
            }
            else
            {
                BaoJi_Object.SetActive(false);
            }
            if (IsMyGroup && Game_Fish.UISettlement.ReSetMyMoney != null)
            {
                Game_Fish.UISettlement.ReSetMyMoney(UserInfo.iMoney);
            }
        }

        public void ShowExpInfo()
        {
        }

        /// <summary>
        /// 更新经验等级
        /// </summary>
        public IEnumerator UpdateExpLevel(MSG_GR_UpdateLevel updateLevelMsg)
        {
            // A coroutine, so callers must run it through StartCoroutine. Level and experience are
            // stored before any animation. When iUpgrade is positive, the level-up animation
            // restarts from its first frame, shows for two seconds, and only then does ShowExpInfo
            // run.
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
                // After 3 seconds with no new money animation, the oldest slot is asked to hide
                // itself and the countdown restarts.
                if (MoneyAnimations[2] != null)
                {
                    MoneyAnimations[2].GetComponent<UIMoneyEffect_40000108>().HideObject();
                }
                HideTime = 3f;
            }
            // 有锁定目标
            if (FollowTargetFish != null && FollowTargetFish.IsDead == false && FollowTargetFish.IsCanHit == true)
            {
                // 如果之前没锁定 就锁定
                if (FollowTargetCloneFishObj == null)
                {
                    // A fish stored while it was unhittable has no copy yet (see SetLockFish), so
                    // the full lock display is built here once the fish can be hit.
                    SetLockFish(FollowTargetFish);
                }
                // Aiming works in Parent_FirstUI local space. The panel centre takes the fish's z
                // so the direction stays in the plane, and Vector3.Angle gives an unsigned 0 to
                // 180 angle from +x. For a fish straight above the centre the angle is 90 and both
                // formulas give 0. For a fish to the right the angle is 0, giving -90 for
                // Direction 2 or less and +90 above 2.
                Vector3 targetFishPos = GameUIManager_40000108.Instance.Parent_FirstUI.InverseTransformPoint(FollowTargetFish.transform.position);
                Vector3 myselfPos = new Vector3(LocalTransCenterPos.x, LocalTransCenterPos.y, targetFishPos.z);
                Vector3 _originNormalizePosition = (targetFishPos - myselfPos).normalized;
                float _rangle = Vector3.Angle(_originNormalizePosition, Vector3.right);
                if (Direction <= 2)
                {
                    Parent_Gun.localEulerAngles = new Vector3(0, 0, _rangle - 90);
                }
                else
                {
                    Parent_Gun.localEulerAngles = new Vector3(0, 0, 90 - _rangle);
                }

                Trans_Aim.position = FollowTargetFish.transform.position;
            }
            else
            {
                // 如果锁定的鱼死亡了，则取消锁定
                if (FollowTargetCloneFishObj != null)
                {
                    // The lock was on display but the fish is gone, dead or unhittable, so the
                    // copy and markers are removed. On the local panel, other seats' aim markers
                    // for the same fish, which SetLockFish hid, are shown again.
                    Destroy(FollowTargetCloneFishObj);
                    Trans_Aim.gameObject.SetActive(false);
                    Obj_ShotTarget.SetActive(false);
                    if (IsMyGroup)
                    {
                        if (FollowTargetFish != null)
                        {
                            for (int i = 0; i < GameUIManager_40000108.Instance.PlayerGroups.Length; i++)
                            {
                                if ((GameUIManager_40000108.Instance.PlayerGroups[i].IsMyGroup == false) && FollowTargetFish.Equals(GameUIManager_40000108.Instance.PlayerGroups[i].FollowTargetFish))
                                {
                                    GameUIManager_40000108.Instance.PlayerGroups[i].Trans_Aim.gameObject.SetActive(true);
                                }
                            }
                        }
                    }
                    // Cleared only inside this branch. An unhittable fish stored without a copy
                    // therefore stays the target and is locked once it becomes hittable.
                    FollowTargetFish = null;
                }
            }

            // This countdown throttles other seats' shots in ShotGun.
            if (ShotIntervalTime > 0)
            {
                ShotIntervalTime -= Time.deltaTime;
            }
            // Once the 4-second window set by ShowMoneyRewardEffect runs out, both reward
            // templates are hidden.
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
        /// 显示奖励金币特效
        /// </summary>
        public void ShowMoneyRewardEffect(int totalMoney, bool isBig)
        {
            // The number is written to the matching label, and then the big or small template is
            // cloned under the same parent with its scale and position. The clone's TweenPosition
            // is replayed if it has one, and the clone is destroyed after 5 seconds whatever
            // happens.
            if (isBig)
            {
                // 显示大的
                Transform _LblNumber = UILbl_BigMoneyReward.transform.FindChild("Label_Num");
                _LblNumber.GetComponent<UILabel>().text = totalMoney.ToString();
                GameObject _GoldAni = Instantiate(Obj_BigMoneyReward) as GameObject;
                _GoldAni.transform.parent = Obj_BigMoneyReward.transform.parent;
                _GoldAni.transform.localScale = Obj_BigMoneyReward.transform.localScale;
                _GoldAni.transform.localPosition = Obj_BigMoneyReward.transform.localPosition;
                _GoldAni.SetActive(true);
                var tween = _GoldAni.GetComponent<TweenPosition>();
                if (tween)
                {
                    tween.ResetToBeginning();
                    tween.PlayForward();
                }
                Destroy(_GoldAni, 5f);
            }
            else
            {
                // 显示小的
                UILbl_SmallMoneyReward.text = totalMoney.ToString();
                GameObject _GoldAni = Instantiate(Obj_SmallMoneyReward) as GameObject;
                _GoldAni.transform.parent = Obj_SmallMoneyReward.transform.parent;
                _GoldAni.transform.localScale = Obj_SmallMoneyReward.transform.localScale;
                _GoldAni.transform.localPosition = Obj_SmallMoneyReward.transform.localPosition;
                _GoldAni.SetActive(true);
                var tween = _GoldAni.GetComponent<TweenPosition>();
                if (tween)
                {
                    tween.ResetToBeginning();
                    tween.PlayForward();
                }
                Destroy(_GoldAni, 5f);
            }
            MoneyRewardTime = 4;
        }

        /// <summary>
        /// 添加金币动画
        /// </summary>
        public void AddMoneyAnimation(int totalMoney, int rateNum, bool isUp)
        {
            // Slots fill from 2 toward 0, so slot 2 holds the oldest animation and slot 0 the
            // newest. Tracing calls A, B, C, D: [-,-,A], then [-,B,A], then [C,B,A], then [D,C,B],
            // with A destroyed.
            HideTime = 3f;
            // When slot 0 is taken, the stack is full: the oldest animation in slot 2 is
            // destroyed, the others move up one slot, and slot 0 is freed.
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
            GameObject _GoldAni;
            if (isUp)
            {
                _GoldAni = Instantiate(GameUIManager_40000108.Instance.Pre_MoneyAniUp) as GameObject;
            }
            else
            {
                _GoldAni = Instantiate(GameUIManager_40000108.Instance.Pre_MoneyAniDown) as GameObject;
            }

            // The new animation goes into the slot just below the lowest occupied one among 1 and
            // 2; with both empty it takes slot 2.
            bool _HasNullAni = false;
            for (int i = 1; i <= 2; i++)
            {
                if (MoneyAnimations[i] != null)
                {
                    if (MoneyAnimations[i - 1])
                    {
                        Destroy(MoneyAnimations[i - 1]);
                    }
                    MoneyAnimations[i - 1] = _GoldAni;
                    _HasNullAni = true;
                    break;
                }
            }
            if (_HasNullAni == false)
            {
                if (MoneyAnimations[2])
                {
                    Destroy(MoneyAnimations[2]);
                }
                MoneyAnimations[2] = _GoldAni;
            }
            // Each live animation is reparented to its slot's anchor and given identity local
            // position, rotation and scale. A moved animation therefore jumps to its new anchor.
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
            _GoldAni.GetComponent<UIMoneyEffect_40000108>().InitData(totalMoney, rateNum, IsMoneyRed, isUp, this);
        }

        /// <summary>
        /// 显示下落条件不足显示
        /// </summary>
        public void ShowMoney()
        {
            // Removes the oldest animation, the highest occupied slot among 2 and 1, and moves the
            // rest up one slot toward 2. For example [D,C,B] becomes [-,D,C], and [-,-,A] becomes
            // empty. Slot 0 alone is never checked, so a lone entry there stays.
            for (int i = 2; i >= 1; i--)
            {
                if (MoneyAnimations[i] != null)
                {
                    Destroy(MoneyAnimations[i]);
                    for (int u = 2; u >= 1; u--)
                    {
                        MoneyAnimations[u] = MoneyAnimations[u - 1];
                    }
                    MoneyAnimations[0] = null;
                    for (int y = 0; y < 3; y++)
                    {
                        if (MoneyAnimations[y] != null)
                        {
                            MoneyAnimations[y].transform.parent = Parent_MoneyAnimations[y];
                            MoneyAnimations[y].transform.localPosition = Vector3.zero;
                            MoneyAnimations[y].transform.localEulerAngles = Vector3.zero;
                            MoneyAnimations[y].transform.localScale = Vector3.one;
                        }
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// 发射大炮升级
        /// </summary>
        public GameObject ChangeGunLevel(int gunLevel, bool isTwo)
        {
            // Shows exactly one of the two gun models and returns the active one, so ShotGun can
            // replay its TweenPosition.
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
        /// 锁定鱼
        /// </summary>
        public void SetLockFish(Fish_40000108 targetFish)
        {
            // Any earlier copy is destroyed first, so at most one copy exists per panel.
            if (FollowTargetCloneFishObj != null)
            {
                Destroy(FollowTargetCloneFishObj);
            }
            // 如果传过来的鱼不是空的 并且不能被打死 也就是正在转换
            if (targetFish != null && targetFish.IsCanHit == false)
            {
                // Stores the fish without building a copy and leaves the markers unchanged. Update
                // calls SetLockFish again once the fish becomes hittable.
                FollowTargetFish = targetFish;
                return;
            }
            // Before switching, the local panel re-shows the aim markers of other seats that were
            // sharing the fish it is dropping.
            if (IsMyGroup)
            {
                if (FollowTargetFish != null)
                {
                    for (int i = 0; i < GameUIManager_40000108.Instance.PlayerGroups.Length; i++)
                    {
                        if (FollowTargetFish.Equals(GameUIManager_40000108.Instance.PlayerGroups[i].FollowTargetFish) &&
                             GameUIManager_40000108.Instance.PlayerGroups[i].IsMyGroup == false)
                        {
                            GameUIManager_40000108.Instance.PlayerGroups[i].Trans_Aim.gameObject.SetActive(true);
                        }
                    }
                }
            }

            if (targetFish != null)
            {
                // The copy is built from the target's data and path by the manager's CreateFish.
                // If that returns null, the markers are left as they are and the fish is still
                // stored below. Update then calls SetLockFish again on the next frame.
                FollowTargetCloneFishObj = GameUIManager_40000108.Instance.CreateFish(targetFish.FishData, targetFish.FishPointList, 215, false, false);
                if (FollowTargetCloneFishObj != null)
                {
                    Obj_ShotTarget.SetActive(true);
                    Trans_Aim.gameObject.SetActive(true);
                    // The local player's marker wins. A local lock hides other seats' markers on
                    // the same fish, and another seat hides its own marker when the local player
                    // already holds that fish.
                    if (IsMyGroup)
                    {
                        for (int i = 0; i < GameUIManager_40000108.Instance.PlayerGroups.Length; i++)
                        {
                            if (targetFish.Equals(GameUIManager_40000108.Instance.PlayerGroups[i].FollowTargetFish) && GameUIManager_40000108.Instance.PlayerGroups[i].IsMyGroup == false)
                            {
                                GameUIManager_40000108.Instance.PlayerGroups[i].Trans_Aim.gameObject.SetActive(false);
                            }
                        }
                    }
                    else
                    {
                        // 如果鱼被别人锁定了，取消自己的准星
                        if (targetFish.Equals(GameUIManager_40000108.Instance.MyPlayerGroup.FollowTargetFish))
                        {
                            Trans_Aim.gameObject.SetActive(false);
                        }
                    }
                    // 关闭碰撞
                    FollowTargetCloneFishObj.collider.enabled = false;
                    // 激活子物体
                    FollowTargetCloneFishObj.GetComponent<Fish_40000108>().MyChildObj.SetActive(true);
                    // 关闭鱼脚本
                    FollowTargetCloneFishObj.GetComponent<Fish_40000108>().enabled = false;
                    // The copy is parented under Obj_ShotTarget and placed at its origin.
                    FollowTargetCloneFishObj.transform.parent = Obj_ShotTarget.transform;
                    // 设置位置
                    FollowTargetCloneFishObj.transform.localPosition = Vector3.zero;
                    // FINH_KING copies only turn 90 on y. Every other kind is also tipped -90 on x
                    // and lowered 15 units, and then scaled by the fish's SetTargetFishScale.
                    if (targetFish.FishData.btFishKind == (byte)EM_FishKind.FINH_KING)
                    {
                        FollowTargetCloneFishObj.transform.localEulerAngles = new Vector3(0, 90, 0);
                    }
                    else
                    {
                        FollowTargetCloneFishObj.transform.localEulerAngles = new Vector3(-90, 90, 0);
                        FollowTargetCloneFishObj.transform.localPosition = new Vector3(FollowTargetCloneFishObj.transform.localPosition.x, FollowTargetCloneFishObj.transform.localPosition.y - 15, FollowTargetCloneFishObj.transform.localPosition.z);
                    }
                    FollowTargetCloneFishObj.GetComponent<Fish_40000108>().SetTargetFishScale();
                }
            }
            else
            {
                // A null target clears the lock display.
                Trans_Aim.gameObject.SetActive(false);
                Obj_ShotTarget.SetActive(false);
            }
            // Assigned last, so the loops above still see the previous target in FollowTargetFish.
            FollowTargetFish = targetFish;
        }

        /// <summary>
        /// 设置炮台情况
        /// 0 无
        /// 1 蓝
        /// 2 红
        /// </summary>
        public void SetPower(byte flag)
        {
            // Any non-zero flag shows the power sprite. Only flag 1 switches the gun sprites to
            // the B set and sets the power sprite name. Flag 2 keeps the A sprites and the power
            // sprite's current name, though ShotGun still fires red bullets for it.
            PowerFlag = flag;
            bool isActive = flag == 0 ? false : true;
            UISprite_Power.gameObject.SetActive(isActive);
        }

        /// <summary>
        /// 改变金币
        /// </summary>
        public void ChangeMoney(int money)
        {
            // Adds a signed change and clamps at zero, so 30 money minus a 50-level shot leaves 0.
            // The labels and BaoJi_Object are then refreshed.
            UserInfo.iMoney += money;
            if (UserInfo.iMoney < 0)
            {
                UserInfo.iMoney = 0;
            }
            UpDateUserInfo();
        }

        /// <summary>
        /// 发射大炮
        /// </summary>
        public byte PowerFlag
        {
            // The setter also restyles the gun sprites. A missing two- or three-barrel sprite is
            // skipped, but UISprite_Power must be assigned when the value is 1.
            get { return _PowerFlag; }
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

        public void ShotGun(bool isTwo, ushort bulletID, int gunLevel, float zRotation, bool JiQiRen, byte ChairID)
        {
            // Money is charged before the throttle check. A shot from another seat dropped by the
            // 0.04-second throttle still deducts gunLevel but shows no bullet. The local seat is
            // not throttled.
            ChangeMoney(-gunLevel);
            if (IsMyGroup == false)
            {
                if (ShotIntervalTime > 0)
                {
                    return;
                }
                else
                {
                    ShotIntervalTime = 0.04f;
                }
            }
            Transform _Bullet;
            GameObject _GunAni = ChangeGunLevel(gunLevel, isTwo);
            TweenPosition _GunTeen = _GunAni.GetComponent<TweenPosition>();

            // The pooled bullet prefab depends on barrel count and PowerFlag: 1 gives blue, 2
            // gives red, anything else the plain bullet. Each barrel count replays its own fire
            // animation.
            if (isTwo)
            {
                if (PowerFlag == 1)
                {
                    _Bullet = GamePoolManager_40000108.Instance.BulletSpawnPool.Spawn(GamePoolManager_40000108.Instance.Trans_BulletBlue_2);
                }
                else if (PowerFlag == 2)
                {
                    _Bullet = GamePoolManager_40000108.Instance.BulletSpawnPool.Spawn(GamePoolManager_40000108.Instance.Trans_BulletRed_2);
                }
                else
                {
                    _Bullet = GamePoolManager_40000108.Instance.BulletSpawnPool.Spawn(GamePoolManager_40000108.Instance.Trans_Bullet_2);
                }
                UISpriteAni_Boom.enabled = true;
                UISpriteAni_Boom.ResetToBeginning();
            }
            else
            {
                if (PowerFlag == 1)
                {
                    _Bullet = GamePoolManager_40000108.Instance.BulletSpawnPool.Spawn(GamePoolManager_40000108.Instance.Trans_BulletBlue_3);
                }
                else if (PowerFlag == 2)
                {
                    _Bullet = GamePoolManager_40000108.Instance.BulletSpawnPool.Spawn(GamePoolManager_40000108.Instance.Trans_BulletRed_3);
                }
                else
                {
                    _Bullet = GamePoolManager_40000108.Instance.BulletSpawnPool.Spawn(GamePoolManager_40000108.Instance.Trans_Bullet_3);
                }
                UISpriteAni_Boom2.enabled = true;
                UISpriteAni_Boom2.ResetToBeginning();
            }
            // The bullet starts at the muzzle with z flattened to 0 and takes the muzzle's
            // rotation and a unit scale.
            _Bullet.position = new Vector3(Trans_BulletPosition.position.x, Trans_BulletPosition.position.y, 0);
            _Bullet.eulerAngles = Trans_BulletPosition.eulerAngles;
            _Bullet.localScale = Vector3.one;
            _GunTeen.enabled = true;
            _GunTeen.ResetToBeginning();
            _GunTeen.PlayForward();
            Bullet_40000108 _BulletScript = _Bullet.GetComponent<Bullet_40000108>();
            // With no lock, the gun takes the supplied rotation; with a lock, Update keeps aiming
            // it at the fish.
            if (FollowTargetFish == null)
            {
                Parent_Gun.localEulerAngles = new Vector3(0, 0, zRotation);
            }
            // When a bulletID is already present, the first bullet stays in the dictionary, but
            // the new bullet is still initialised.
            if (DicBullets.ContainsKey(bulletID) == false)
            {
                DicBullets.Add(bulletID, _BulletScript);
            }
            // The bullet's start point is passed in the spawn pool's local space.
            Vector3 targetLocalPos = GamePoolManager_40000108.Instance.BulletSpawnPool.transform.InverseTransformPoint(Trans_BulletPosition.position);
            _BulletScript.InitData(FollowTargetFish, this, targetLocalPos, IsMyGroup, bulletID, PowerFlag, isTwo, JiQiRen, ChairID);

            // When the count goes above the config's nBulletCountInSereen, one bullet picked at
            // random is told to DestroyBullet. That is one per shot, and it may be the bullet just
            // fired.
            if (DicBullets.Count > GameManager_40000108.Instance.ConfigData.nBulletCountInSereen)
            {
                List<ushort> _keyList = new List<ushort>(DicBullets.Keys);
                ushort _randomKey = _keyList[Random.Range(0, _keyList.Count)];
                DicBullets[_randomKey].DestroyBullet();
            }
        }

        private byte _PowerFlag = 0;
        /// <summary>
        /// Countdown used only for other seats in ShotGun.
        /// </summary>
        private float ShotIntervalTime = 0;

        /// <summary>
        /// Chooses between the two mirrored aim formulas in Update: 2 or less, or above 2.
        /// </summary>
        public int Direction = 0;
        /// <summary>
        /// Panel centre in Parent_FirstUI local space, set by Init.
        /// </summary>
        public Vector3 LocalTransCenterPos;

        [HideInInspector]
        public int HelJiQiRen_ID;

        /// <summary>
        /// Both buttons are toggled by SetButtonOff depending on IsMyGroup.
        /// </summary>
        public ChangeGunShoot_40000108 rightbutton;
        public ChangeGunShoot_40000108 leftbutton;
        /// <summary>
        /// Shown by UpDateUserInfo while money is above the config threshold.
        /// </summary>
        public GameObject BaoJi_Object;
    }
}
