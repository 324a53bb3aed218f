/*
 * Shakes the object by giving it a new random x/y offset of up to ShakeRange every frame for
 * ShakeTime seconds, then puts it back where it was when the shake began.
 */
using UnityEngine;

/// <summary>
/// 震屏：在一小段时间里随机偏移所在物体(摄像机)，再回到原位
/// </summary>
public class CameraShake : MonoBehaviour
{
    public float ShakeTime = 0.5f;
    public float ShakeRange = 10f;

    private Vector3 OriginPosition;
    private float TimeLeft;

    public void Shake()
    {
        // The position is captured only when idle, so calling Shake mid-shake restarts the timer
        // but keeps the true resting position, not a shaken one.
        if (TimeLeft <= 0)
        {
            OriginPosition = transform.localPosition;
        }
        TimeLeft = ShakeTime;
    }

    void Update()
    {
        if (TimeLeft > 0)
        {
            TimeLeft -= Time.deltaTime;
            transform.localPosition = TimeLeft > 0
                ? OriginPosition + new Vector3(Random.Range(-ShakeRange, ShakeRange), Random.Range(-ShakeRange, ShakeRange), 0f)
                : OriginPosition;
        }
    }
}
