/*
 * Moves one fish along its server-given path and manages whether it can be hit, seen or locked.
 * Update runs several stages in order: the timer after death, the wave fade during the Jiesuan
 * state, the global freeze, the on-screen hit check, the off-screen removal, the pause at a point,
 * and finally the move. Movement turns toward each path segment's direction and moves to the next
 * point once the distance to the current point starts to grow. InitMoveData must run after
 * FishData and FishPointList are filled, and the list must have at least two points. Bullets read
 * IsDead, IsCanHit and GetFishLocalPosition for homing and hit reports.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Game_Fish;
using Game_40000100;

namespace Game_40000100 {

public class Fish_40000100 : MonoBehaviour {
    [HideInInspector]
    public CMD_S_FishTrace FishData;
    [HideInInspector]
    public List<FishPoint> FishPointList = new List<FishPoint>();//鱼生成后行走的路径点
    Vector3 MoveDirection;
    float MoveSpeed;
    /// <summary>
    /// Seconds to wait before moving along the current segment; counted down in Update.
    /// </summary>
    float StopTime = 0;
    /// <summary>
    /// Index of the point the fish is heading toward once SetMoveData has run.
    /// </summary>
    int PointIndex = 0;
    Transform MyTransform;
    [HideInInspector]
    public bool IsCanMove = false;//控制回合制鱼到生成默认位置就不再移动
    [HideInInspector]
    public bool IsCanSeen = false;
    [HideInInspector]
    public bool IsCanHit = false;
    [HideInInspector]
    public uint FishStopID;
    bool _IsDead = false;//鱼死了 就设置成不多碰撞
    bool WaveGo = false;//是否是鱼结算的时候鱼冲浪了，是则启用

    public UISprite[] UISprite_Fishs;//两组刚好:普通鱼是1组，抱金蛋是1组，回合制是2组
    public UISprite[] UISprite_Shadows;//两组刚好
    public GameObject MyChildObj;//自己的子物体 删除鱼时也要删除这个物体
    [HideInInspector]
    public GameObject GroupFish1;
    [HideInInspector]
    public GameObject[] GroupFish2s;
    public Transform Parent_GroupFish1;//如果是回合制，应该指向回合制预设的第一组的位置
    public Transform[] Parent_GroupFish2s;
    public float GroupFishScale = 1;
    public float TargetFishScale = 1;
    /// <summary>
    /// Previous squared distance to the target point; SetMoveData sets a large value so the first
    /// frame of a segment never advances.
    /// </summary>
    float OldMagnitude;
    public bool IsShake = false;
    int HalfFishSize;//用于超出屏幕后消除自己

    [HideInInspector]
    public float DestroyFishTime;//鱼被打死以后一段时间才消失的时间
    [HideInInspector]
    public byte GroupFishKind;//如果是鱼群 用于判断是哪种鱼创建这个鱼群

    TweenAlpha Tween_Alpha;

    void Awake() {
        Tween_Alpha = GetComponent<TweenAlpha>();
    }

    /// <summary>
    /// A press on a new hittable fish while locking is allowed sends a lock, then starts firing
    /// after 0.2 s. A press on the fish already locked fires at once. A release or any other case
    /// cancels the delayed start and passes the press state on, unless auto-shot is on.
    /// </summary>
    void OnPress(bool isPress) {
        if (GameUIManager_40000100.Instance.IsCanLockFish && isPress) {//可以锁定
            if (GameManager_40000100.Instance.CurrentGameState != GameState.GameState_Jiesuan && IsCanHit) {
                if (!this.Equals(GameUIManager_40000100.Instance.MyPlayerGroup.FollowTargetFish)) {//是新鱼
                    GameUIManager_40000100.Instance.Send_LockFish(true, FishData.dwFishID, this);
                    // Started by name so that the StopCoroutine call by name can cancel it.
                    StartCoroutine("LockFishAndShoop");
                }
                else {
                    if (!GameUIManager_40000100.Instance.IsAutoShot) {
                        GameUIManager_40000100.Instance.IsPressMouse = isPress;
                    }
                }
            }
        }
        else {
            StopCoroutine("LockFishAndShoop");
            if (!GameUIManager_40000100.Instance.IsAutoShot) {
                GameUIManager_40000100.Instance.IsPressMouse = isPress;
            }
        }
    }

    IEnumerator LockFishAndShoop() {
        yield return new WaitForSeconds(0.2f);
        if (!GameUIManager_40000100.Instance.IsAutoShot) {
            GameUIManager_40000100.Instance.IsPressMouse = true;
        }
    }

    /// <summary>
    /// Resets the per-spawn state for a reused fish and points it along its first segment.
    /// </summary>
    public void InitMoveData() {
    
        MyTransform = transform;
		PointIndex = 0;
		SetMoveData();	
		float rotateAngle = GetFishRotateAngle(MoveDirection, GameUIManager_40000100.Instance.Parent_FirstUI);
		MyTransform.localEulerAngles = new Vector3(rotateAngle, 90, 0);
		IsCanSeen = false;
		HalfFishSize = GetHalfFishSize();
		WaveGo = false;
		IsCanMove=true;
		IsCanHit = false;
		IsDead=false;//防止鱼被实例化的时候失败
		// The IsDead setter only disables the collider, so it is turned back on here.
		collider.enabled = true;
    }

    /// <summary>
    /// In a group layout, the first sprite sits one below the given depth and the shadows sit below
    /// the sprites; shadows are hidden unless QualityLevel is 2.
    /// </summary>
    public void SetFishDepth(int depth) {
        for (byte i = 0; i < UISprite_Fishs.Length; i++) {
            if (i == 0 && Parent_GroupFish1 != null) {
                UISprite_Fishs[i].depth = depth - 1;
            }
            else {
                UISprite_Fishs[i].depth = depth;
            }
        }
        for (byte i = 0; i < UISprite_Shadows.Length; i++) {
            if (Parent_GroupFish1 != null) {
                UISprite_Shadows[i].depth = depth - 2;
            }
            else {
                UISprite_Shadows[i].depth = depth - 1;
            }
            if (GameSet.QualityLevel != 2) {
                UISprite_Shadows[i].gameObject.SetActive(false);
            }
        }
    }

    public void ShowOrHideShadow(bool isShow) {
        for (byte i = 0; i < UISprite_Shadows.Length; i++) {
            UISprite_Shadows[i].gameObject.SetActive(isShow);
        }
    }

    public void SetGroupFishScale() {
        // Only y and z are scaled; x stays at 1.
        transform.localScale = new Vector3(1, GroupFishScale, GroupFishScale);
    }

    public void SetTargetFishScale() {
        transform.localScale = new Vector3(1, TargetFishScale, TargetFishScale);
    }

    /// <summary>
    /// Position in Parent_FirstUI space; it falls back to transform before InitMoveData has cached
    /// MyTransform.
    /// </summary>
    public Vector3 GetFishLocalPosition() {
        if (MyTransform != null)
            return GameUIManager_40000100.Instance.Parent_FirstUI.InverseTransformPoint(MyTransform.position);
        return GameUIManager_40000100.Instance.Parent_FirstUI.InverseTransformPoint(transform.position);//第一次调用发生在初始化鱼的时候
    }

    public void SetRedFish() {
        UISprite_Fishs[0].color = new Color(255, 0, 0);
    }

    void SetMoveData() {
        // Points (0,0,0) and (100,0,0) give a direction of (1,0,0), and PointIndex goes from 0 to
        // 1, so the fish then heads to point 1.
        MoveDirection = (FishPointList[PointIndex + 1].MovePoint - FishPointList[PointIndex].MovePoint).normalized;
        MoveSpeed = FishPointList[PointIndex].MoveSpeed;
        StopTime = FishPointList[PointIndex].StopTime;
        PointIndex += 1;
        OldMagnitude = 900000000;
    }

    public float GetFishRotateAngle(Vector3 moveDirection,Transform parentTrans) {

        float angle = Vector3.Angle(moveDirection, parentTrans.InverseTransformDirection(Vector3.right));
        float angle2 = Vector3.Angle(moveDirection, parentTrans.InverseTransformDirection(Vector3.up));
        if (angle2 < 90) {
            angle = -angle;
        }
        return angle;
    }

    public bool IsDead {
        get { return _IsDead; }
        // Setting true disables the collider and hitting; setting false changes nothing else.
        set {
            _IsDead = value;
            if (_IsDead) {
                if (collider == null) {
                    Debug.LogError("  collider == null");
                }
                collider.enabled = false;
                IsCanHit = false;
            }
        }
    }

    int GetHalfFishSize() {
        // Kinds 30 and 31 take their width from FishKindGroup1. Integer division rounds down, so a
        // width of 125 gives 62.
        if (FishData.btFishKind == 30 || FishData.btFishKind == 31) {
            return GameManager_40000100.Instance.ConfigData.fishTypeBaseMul[FishData.FishKindGroup1 - 1].nFishWidth / 2;
        }
        else {
            return GameManager_40000100.Instance.ConfigData.fishTypeBaseMul[FishData.btFishKind - 1].nFishWidth / 2;
        }
    }

    void Update() {

        #region 处理鱼被打中后经过一段时间才消失的时间
        // Runs before the IsDead check, so dead fish still count down and fade.
        if (DestroyFishTime > 0) {
            DestroyFishTime -= Time.deltaTime;
            if (DestroyFishTime <= 0.15f && !WaveGo) {
                WaveGo = true;
                if (Tween_Alpha != null) {
                    Tween_Alpha.enabled = true;
                }
            }
        }
        #endregion
        if (IsDead) {//如果鱼死了就不进行后面的死里逃生操作
            return;
        }

        #region 结算的时候前面的鱼冲浪后消失 
        Vector3 fishLocalPos = GetFishLocalPosition();
        if (GameManager_40000100.Instance.CurrentGameState == GameState.GameState_Jiesuan) {
            // During the Jiesuan state, a fish that passes the wave's x position fades and stops
            // colliding, once.
            if (fishLocalPos.x >= GameUIManager_40000100.Instance.Trans_WaterWave.localPosition.x && !WaveGo) {//鱼结算的时候准备冲向浪花的鱼启用浪花消失效果
                if (Tween_Alpha != null) {
                    Tween_Alpha.enabled = true;
                }
                collider.enabled = false;
                WaveGo = true;
            }
        }
        #endregion
        if (GameUIManager_40000100.Instance.FishStopTime > 0 && FishStopID == GameUIManager_40000100.Instance.FishStopID) {
            return;
        }

        #region 鱼可以捕获的要求
        //看鱼是否可以锁定（正常情况下是进了游戏画面就可以锁）
        if (fishLocalPos.x > GameManager_40000100.Instance.ResolutionWidth / 2 || fishLocalPos.x < -GameManager_40000100.Instance.ResolutionWidth / 2 || fishLocalPos.y > GameManager_40000100.Instance.ResolutionHeigth / 2 || fishLocalPos.y < -GameManager_40000100.Instance.ResolutionHeigth / 2) {
            if (this.Equals(GameUIManager_40000100.Instance.MyPlayerGroup.FollowTargetFish)) {        //如果是正在追踪的鱼，要让出位置
                // When the locked fish leaves the screen, the lock is released.
                GameUIManager_40000100.Instance.Send_LockFish(false, FishData.dwFishID, null);
            }
            IsCanHit = false;
        }
        else {//只有鱼出去了以后才不能碰撞
            IsCanHit = true;
        }
        #endregion

        #region 鱼不可见了（一般是死后可见时间到了或者超出视野一定范围时）
        // With a width of 1280 and HalfFishSize 60, a fish that has been on screen is destroyed
        // once |x| > 740. A fish that has never been seen is kept, so fish coming in from outside
        // are not removed.
        if (fishLocalPos.x > GameManager_40000100.Instance.ResolutionWidth / 2 + HalfFishSize + 40 || fishLocalPos.x < -(GameManager_40000100.Instance.ResolutionWidth / 2 + HalfFishSize + 40) || fishLocalPos.y > GameManager_40000100.Instance.ResolutionHeigth / 2 + HalfFishSize + 40 || fishLocalPos.y < -(GameManager_40000100.Instance.ResolutionHeigth / 2 + HalfFishSize + 40)) {//鱼要真正走出屏幕外才算真正不可见（以鱼种类的最大值作为已知参数）
            if (IsCanSeen) {
                GameUIManager_40000100.Instance.DestroyFish(this, 0);
                return;
            }
            if (GameManager_40000100.Instance.CurrentGameState == GameState.GameState_Jiesuan)
            {
                // During the Jiesuan state, fish that are off screen and have never been seen stay
                // where they are.
                return;
            }
        }
        else {
            if (!IsCanSeen) {
                IsCanSeen = true;
            }
        }
        #endregion

        if (StopTime > 0) {
            StopTime -= Time.deltaTime;
            return;
        }

        #region 鱼移动相关
        if (!IsCanMove) {//实例化的bossFish和反射透视图的fish没有移动的的资格
            return;
        }
        float sqrMagnitude = (MyTransform.localPosition - FishPointList[PointIndex].MovePoint).sqrMagnitude;
        // A growing distance means the point has been passed, so the fish moves on to the next
        // segment. At the last point it keeps its final heading until it leaves the screen.
        if (OldMagnitude - sqrMagnitude < 0 && PointIndex < FishPointList.Count - 1) {    //误判鱼碰撞到了障碍物
            SetMoveData();
        }
        else {
            OldMagnitude = sqrMagnitude;
        }
        // Turns only part of the way toward the segment direction each frame, at a rate of
        // deltaTime * 4, and the sprite rotation follows the heading actually used.
        Vector3 newMoveDirection = Vector3.Lerp(MyTransform.TransformDirection(Vector3.forward), MoveDirection, Time.deltaTime * 4);    //先Lerp修改鱼的方向
        MyTransform.Translate(Time.deltaTime * MoveSpeed * newMoveDirection, Space.World);
        float rotateAngle = GetFishRotateAngle(newMoveDirection, GameUIManager_40000100.Instance.Parent_FirstUI);
        MyTransform.localEulerAngles = new Vector3(rotateAngle, 90, 0);
        #endregion
    }
}

}
