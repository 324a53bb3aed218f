/*
 * Spins three boxes downward like a slot reel and stops with a chosen box at local y zero.
 * StartScroll stores the target index and starts acceleration. Update then moves through the
 * states each frame: speed up, hold full speed, slow down, then creep until the target box is
 * within half a unit of zero. At that point it plays the effect named "ZHX" plus the index and
 * stops. MoveToResult skips the animation and snaps straight to the target.
 */
using System.Collections.Generic;
using UnityEngine;
using Game_12200100;

namespace Game_12200100
{
public class ZhuangBoxScroll : MonoBehaviour {

    /// <summary>
    /// Only the first three entries are moved. Result must index one of them.
    /// </summary>
    public List<GameObject> BoxMembers;

    [HideInInspector]
    public float MoveSpeed;
    public float MaxSpeed = 0.12f;

    private int Result;

    private enum ScrollState { SCROLL_SPEED_ZERO, SCROLL_SPEED_UP, SCROLL_SPEED_DOWN, SCROLL_SPEED_CONSTANT, SCROLL_POSITION_BACK };

    private ScrollState CurScrollState;
    /// <summary>
    /// Holds the first box's starting local y, captured in Start. A box at or below this height
    /// wraps back to the top.
    /// </summary>
    private float Distane;
    /// <summary>
    /// Seconds spent at constant speed. It is reset when entering and leaving that state.
    /// </summary>
    private float CurTime;

    void Start() {
        Distane = BoxMembers[0].transform.localPosition.y;
    }

    /// <summary>
    /// Resets the speed to zero before accelerating, so each spin starts from rest.
    /// </summary>
    public void StartScroll(int value = 0)
    {
        Result = value;
        MoveSpeed = 0;
        ScrollSpeedUp();
    }

    public void ScrollSpeedUp()
    {
        CurScrollState = ScrollState.SCROLL_SPEED_UP;
    }

    public void ScrollSpeedDown()
    {
        CurScrollState = ScrollState.SCROLL_SPEED_DOWN;
    }

    public void ScrollSpeedConstant()
    {
        CurScrollState = ScrollState.SCROLL_SPEED_CONSTANT;
    }

    public void ScrollPostionBack()
    {
        CurScrollState = ScrollState.SCROLL_POSITION_BACK;
    }

    public void ScrollSpeedZero()
    {
        CurScrollState = ScrollState.SCROLL_SPEED_ZERO;
    }

    public void SetScrollResult(int value)
    {
        Result = value;
    }

    /// <summary>
    /// Shifts all three boxes by the same amount and keeps their x and z, so their spacing is
    /// preserved. It then halts scrolling.
    /// </summary>
    public void MoveToResult(int prizeZHX)
    {
        if (prizeZHX>=3)
        {
            Debug.LogError("MoveToResult"+prizeZHX);
        }
        // For example, if the target box is at y 35, the offset is -35 and that box lands on 0.
        float offset = 0 - BoxMembers[prizeZHX].transform.localPosition.y;
        for (int i = 0; i < 3; i++)
        {
            Vector3 temp = Vector3.zero;
            temp.x = BoxMembers[i].transform.localPosition.x;
            temp.z = BoxMembers[i].transform.localPosition.z;
            float pos = BoxMembers[i].transform.localPosition.y + offset;
            temp.y = pos;
            BoxMembers[i].transform.localPosition = temp;
        }
        CurScrollState = ScrollState.SCROLL_SPEED_ZERO;
    }

        void Update()
        {
            if (CurScrollState == ScrollState.SCROLL_SPEED_ZERO)
            {
                MoveSpeed = 0;
                return;
            }

            Vector3 Dir = Vector3.down;
            if (CurScrollState == ScrollState.SCROLL_SPEED_UP)
            {
                // With the default MaxSpeed of 0.12, full speed is reached after about 0.3
                // seconds.
                MoveSpeed += Time.deltaTime * 0.4f;
                if (MoveSpeed >= MaxSpeed)
                {
                    MoveSpeed = MaxSpeed;
                    CurTime = 0;
                    CurScrollState = ScrollState.SCROLL_SPEED_CONSTANT;
                }
            }
            else if (CurScrollState == ScrollState.SCROLL_SPEED_DOWN)
            {
                // Drops from 0.12 to the 0.07 floor in about 0.25 seconds, then hands over to the
                // final approach.
                MoveSpeed -= Time.deltaTime * 0.2f;
                if (MoveSpeed <= 0.07f)
                {
                    MoveSpeed = 0.07f;
                    CurScrollState = ScrollState.SCROLL_POSITION_BACK;
                }
            }
            else if (CurScrollState == ScrollState.SCROLL_SPEED_CONSTANT)
            {
                MoveSpeed = MaxSpeed;
                CurTime += Time.deltaTime;
                // After one second, it waits until the target box's local y is between 40 and 50
                // inclusive before starting to slow down.
                if(CurTime > 1)
                {
                        if(BoxMembers[Result].transform.localPosition.y > 50)
                        {
                }else if(BoxMembers[Result].transform.localPosition.y < 40)
                {
                           }else{
                    CurTime = 0;
                    CurScrollState = ScrollState.SCROLL_SPEED_DOWN;
                        }
                    }
                
            }
            else if (CurScrollState == ScrollState.SCROLL_POSITION_BACK)
            {
                // Entering from deceleration at 0.07, the speed is already below 0.15, so it
                // becomes 0.08 and creeps at that rate.
                MoveSpeed -= Time.deltaTime * 1f;
                if (MoveSpeed <= 0.15f)
                {
                    MoveSpeed = 0.08f;
                }
                   
                // The half-unit window lets a frame's step land near zero without needing an exact
                // hit.
                if (BoxMembers[Result].transform.localPosition.y <= 0.5f &&
                    BoxMembers[Result].transform.localPosition.y >= -0.5f)
                {
                    GameMainView_12200100.Instance.PlayEffect("ZHX"+Result);
                    CurScrollState = ScrollState.SCROLL_SPEED_ZERO;
                    return;
                }
            }
            
            for (int i = 0; i < 3; i++)
            {
                // The wrap adds three times the magnitude of Distane. For example, with Distane at
                // -100, a box at -100 jumps to 200.
                if (BoxMembers[i].transform.localPosition.y <= Distane)
                {
                    BoxMembers[i].transform.localPosition = new Vector3(BoxMembers[i].transform.localPosition.x,
                        BoxMembers[i].transform.localPosition.y + Mathf.Abs(Distane) * 3,
                        BoxMembers[i].transform.localPosition.z);
                }
                // Movement is applied in world space along world down, while the wrap and stop
                // checks use local y.
                BoxMembers[i].transform.Translate(Time.deltaTime * MoveSpeed * Dir, Space.World);
            }
        }

}
}
