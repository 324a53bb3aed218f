/*
 * Samples a Catmull-Rom curve through the control points. Generate must run first: it clears and
 * refills curveX and curveY. GetCurve then copies those samples, or an even thinning of them, into
 * the caller's arrays.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 鱼的路径曲线：经过所有控制点的 Catmull-Rom 曲线，按长度取点
/// </summary>
public class Spline
{
    /// <summary>
    /// 曲线上相邻两点的大致距离
    /// </summary>
    private const float Step = 8f;

    private readonly POINT[] points;
    private readonly int count;
    private readonly List<float> curveX = new List<float>();
    private readonly List<float> curveY = new List<float>();

    public Spline(POINT[] points, int count)
    {
        this.points = points;
        this.count = count;
    }

    public void Generate()
    {
        curveX.Clear();
        curveY.Clear();
        for (int i = 0; i + 1 < count; i++)
        {
            // At the ends the missing neighbour is replaced by the end point itself, so the first
            // and last segments still have four points.
            POINT p0 = points[Math.Max(i - 1, 0)];
            POINT p1 = points[i];
            POINT p2 = points[i + 1];
            POINT p3 = points[Math.Min(i + 2, count - 1)];
            double length = Math.Sqrt((double)(p2.x - p1.x) * (p2.x - p1.x) + (double)(p2.y - p1.y) * (p2.y - p1.y));
            // The number of samples comes from the segment's straight length. A length of 20 gives
            // 2 samples, at t 0 and 0.5. t = 1 is left out because it is the next segment's t = 0.
            int steps = Math.Max(1, (int)(length / Step));
            for (int s = 0; s < steps; s++)
            {
                float t = (float)s / steps;
                curveX.Add(CatmullRom(p0.x, p1.x, p2.x, p3.x, t));
                curveY.Add(CatmullRom(p0.y, p1.y, p2.y, p3.y, t));
            }
        }
        // The final control point is added once here, because every segment stops short of t = 1.
        curveX.Add(points[count - 1].x);
        curveY.Add(points[count - 1].y);
    }

    private static float CatmullRom(float p0, float p1, float p2, float p3, float t)
    {
        // Uniform Catmull-Rom polynomial: it returns p1 at t = 0 and p2 at t = 1.
        return 0.5f * (2f * p1 + (p2 - p0) * t + (2f * p0 - 5f * p1 + 4f * p2 - p3) * t * t + (3f * p1 - p0 - 3f * p2 + p3) * t * t * t);
    }

    /// <summary>
    /// 曲线上的点写入 x、y(最多数组的长度，均匀抽取并保留终点)，num 返回点数
    /// </summary>
    public void GetCurve(float[] x, float[] y, ref int num)
    {
        int total = curveX.Count;
        num = Math.Min(total, Math.Min(x.Length, y.Length));
        for (int i = 0; i < num; i++)
        {
            // When the arrays are shorter than the sample list, the samples are spread evenly and
            // the first and last are kept. For example, 10 samples into num 4 reads indexes 0, 3,
            // 6 and 9. The long cast keeps i*(total-1) from overflowing.
            int index = num == total || num < 2 ? i : (int)((long)i * (total - 1) / (num - 1));
            x[i] = curveX[index];
            y[i] = curveY[index];
        }
    }
}
