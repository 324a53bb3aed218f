/*
 * Drives a three-box vertical reel that scrolls downward and stops with a chosen box at local y 0.
 * Public calls only set a state, and Update advances it each frame: accelerate to MaxSpeed, hold
 * for over two seconds until the result box is between 40 and 50, decelerate, creep until that box
 * is within half a unit of 0, then play a sound and stop. Each moving frame wraps boxes that fall
 * to the first box's starting y back up, so the three boxes cycle. Start must run first to record
 * that wrap height.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZhuangBoxScroll : MonoBehaviour
{

    enum ScrollState
    {
        SCROLL_SPEED_ZERO,      //停止滚动
        SCROLL_SPEED_UP,        //速度加快
        SCROLL_SPEED_DOWN,      //速度减慢
        SCROLL_SPEED_CONSTANT,  //速度不变
        SCROLL_POSITION_BACK,   //归位
    }
    public float MaxSpeed = 0.12f;           //箱子滚动运动的最大速度

    public List<GameObject> BoxMembers;     //箱子

    [HideInInspector]
    public float MoveSpeed;                 //开始滚动的速度

    int Result;                             //结果

    ScrollState CurScrollState;             //当前滚动状态

    /// <summary>
    /// Wrap threshold, read once in Start; its absolute value times three is also the height a
    /// wrapped box jumps.
    /// </summary>
    float Distane;                          //距离

    /// <summary>
    /// Seconds spent in the constant state; reset when entering it and when leaving it for
    /// deceleration.
    /// </summary>
    float CurTime;                          //时间
    void Start()
    {
        Distane = BoxMembers[0].transform.localPosition.y;
    }

    //开始滚动
    public void StartScroll(int value = 0)
    {
        // Result indexes BoxMembers directly in Update, so it must be 0, 1 or 2.
        Result = value;
        MoveSpeed = 0;
        ScrollSpeedUp();
    }


    //开始加速
    public void ScrollSpeedUp()
    {
        CurScrollState = ScrollState.SCROLL_SPEED_UP;
    }

    //开始减速
    public void ScrollSpeedDown()
    {
        CurScrollState = ScrollState.SCROLL_SPEED_DOWN;
    }

    //保持一样速度
    public void ScrollSpeedConstant()
    {
        CurScrollState = ScrollState.SCROLL_SPEED_CONSTANT;
    }

    //开始归位
    public void ScrollPostionBack()
    {
        CurScrollState = ScrollState.SCROLL_POSITION_BACK;
    }

    //开始停止
    public void ScrollSpeedZero()
    {
        CurScrollState = ScrollState.SCROLL_SPEED_ZERO;
    }

    //设置结果
    public void SetScrollResult(int value)
    {
        Result = value;
    }

    //滚动到指定某一个箱子
    public void MoveToResult(int prizeZHX)
    {
        if (prizeZHX >= 3)
        {
            Debug.LogError("MoveToResult" + prizeZHX);
        }

        // Offset that brings the chosen box to local y 0; adding it to all three boxes keeps their
        // spacing.
        float distance = 0 - BoxMembers[prizeZHX].transform.localPosition.y;

        for (int i = 0; i < 3; i++)
        {
            Vector3 pos = Vector3.zero;
            pos.x = BoxMembers[i].transform.localPosition.x;
            pos.z = BoxMembers[i].transform.localPosition.z;
            pos.y = BoxMembers[i].transform.localPosition.y + distance;
            BoxMembers[i].transform.localPosition = pos;
        }

        //将当前滚动状态设置成0 
        CurScrollState = ScrollState.SCROLL_SPEED_ZERO;
    }


    void Update()
    {
        //滚动状态为0
        if (CurScrollState == ScrollState.SCROLL_SPEED_ZERO)
        {
            // Clearing speed here means a later speed-up starts from rest.
            MoveSpeed = 0;
            return;
        }

        Vector3 dir = -Vector3.up;

        switch (CurScrollState)
        {
            //若当前滚动状态为 加速
            case ScrollState.SCROLL_SPEED_UP:
                // At 0.4 per second from 0, the default MaxSpeed of 0.12 is reached after 0.3
                // seconds.
                MoveSpeed += Time.deltaTime * 0.4f;
                if (MoveSpeed >= MaxSpeed)
                {
                    MoveSpeed = MaxSpeed;
                    CurTime = 0;
                    CurScrollState = ScrollState.SCROLL_SPEED_CONSTANT;
                }
                break;
            //若当前滚动状态为 减速
            case ScrollState.SCROLL_SPEED_DOWN:
                MoveSpeed -= Time.deltaTime * 0.2f;
                // From 0.12 at 0.2 per second, the 0.07 floor is reached after 0.25 seconds.
                if (MoveSpeed <= 0.07f)
                {
                    MoveSpeed = 0.07f;

                    //若减速结束 则将滚动状态设置成 POSITION_BACK
                    CurScrollState = ScrollState.SCROLL_POSITION_BACK;
                }
                break;
            //若当前滚动状态为 匀速转动
            case ScrollState.SCROLL_SPEED_CONSTANT:
                MoveSpeed = MaxSpeed;
                CurTime = CurTime + Time.deltaTime;
                if (CurTime > 2.0f)
                {
                    // The 40 to 50 window on the result box sets when slowing starts, so
                    // deceleration begins at a similar height above 0 each spin.
                    if (BoxMembers[Result].transform.localPosition.y <= 50)
                    {
                        if (BoxMembers[Result].transform.localPosition.y >= 40)
                        {
                            CurTime = 0;
                            CurScrollState = ScrollState.SCROLL_SPEED_DOWN;
                        }
                    }
                }
                break;
            //若当前滚动状态为 位置归位
            case ScrollState.SCROLL_POSITION_BACK:
                MoveSpeed -= Time.deltaTime * 0.01f;
                // Speed creeps down and, once at or below 0.05, is held at 0.04 until the box is
                // aligned.
                if (MoveSpeed <= 0.05)
                {
                    MoveSpeed = 0.04f;
                }

                // Stops only when the result box lies within 0.5 of local y 0; the return skips
                // this frame's move.
                if (BoxMembers[Result].transform.localPosition.y <= 0.5f)
                {
                    if (BoxMembers[Result].transform.localPosition.y >= -0.5f)
                    {
                        AudioManager.PlayEffectAudio("ZHX" + Result);
                        CurScrollState = ScrollState.SCROLL_SPEED_ZERO;
                        return;
                    }
                }
                break;
        }

        for (int i = 0; i < 3; i++)
						{
							// A box at or below Distane jumps up by three times its magnitude;
							// with Distane -100, y -100 becomes 200.
							if (BoxMembers[i].transform.localPosition.y <= Distane)
								BoxMembers[i].transform.localPosition = new Vector3(BoxMembers[i].transform.localPosition.x, BoxMembers[i].transform.localPosition.y + Mathf.Abs(Distane) * 3, BoxMembers[i].transform.localPosition.z);
							// Movement is along negative y in world space, scaled by frame time.
							BoxMembers[i].transform.Translate(Time.deltaTime * MoveSpeed * dir, Space.World);
						}

    }
}
