/*
 * Static numeric helpers for clamping, wrapping and mirroring values into ranges, for quadratic
 * Bezier points, and for stepping toward a target. The generic clamps and range checks work on any
 * IComparable type. Ring and Mirror move one step at a time under LoopGuard, so inputs very far
 * outside the range throw.
 */
using UnityEngine;
using UnityEngine.Events;

public static class MathUtil{
    public static Vector3 Bezier(Vector3 v1, Vector3 v2, Vector3 v3, float t)
    {
        // Quadratic Bezier with v2 as the control point; at t = 0.5 the weights are 0.25, 0.5 and
        // 0.25.
        return Mathf.Pow(1 - t, 2) * v1 + 2 * t * (1 - t) * v2 + Mathf.Pow(t, 2) * v3;
    }
    public static Vector2 Bezier(Vector2 v1, Vector2 v2, Vector2 v3, float t)
    {
        return Mathf.Pow(1 - t, 2) * v1 + 2 * t * (1 - t) * v2 + Mathf.Pow(t, 2) * v3;
    }




    public static float InverseLerpUnscale(float a,float b,float c)
    { return -(a - c) / (-a + b); }
    public static float Lock01no1(float v)
    {
        // The upper bound is the largest float below 1, so the result stays in [0, 1).
        return Lock<float>(v, 0, System.MathF.BitDecrement(1));
    }
    public static float Lock01(float v)
    {
        return Lock(v, 0, 1);
    }
    public static T LockSmall<T>(T v, T min) where T : System.IComparable<T>
    {
        if (v.CompareTo(min) < 0)
        {
            return min;
        }
        return v;
    }
    public static T LockBig<T>(T v, T max) where T : System.IComparable<T>
    {
        if (v.CompareTo(max) > 0)
        {
            return max;
        }
        return v;
    }
    public static T Lock<T>(this T v,T min,T max) where T : System.IComparable<T>
    { 
        // Clamps to min first and then to max, so when min is greater than max the result is max.
        v = LockSmall(v, min);
        v = LockBig(v, max);
        return v;
    }




    public static bool InRange<T>(T a, T v,T b)where T: System.IComparable<T> {
        // The bounds are put in order first, so InRange(5, 3, 1) is true; both ends count as
        // inside.
        SmallToBig(ref a, ref b);
        return a.CompareTo(v) <= 0 && v.CompareTo(b) <= 0;
    }





    public static float Ring(float v, float min, float max)
    {
        LoopGuard.SafeStart();

        float result=v;

        // The width counts both ends, as for integer indices: Ring(-1, 0, 9) adds 10 to give 9,
        // and Ring(12, 0, 9) gives 2. The float version wraps into [min, max + 1).
        float width = max - min + 1;
        while (result < min)
        {
            LoopGuard.LoopNotTooLarge();
            result += width;
        }
        while (result >= max+1)
        {
            LoopGuard.LoopNotTooLarge();
            result -= width;
        }
        return result;
    }

    public static int Ring(int v, int min, int max)
    {
        LoopGuard.SafeStart();

        int result = v;

        int width = max - min + 1;
        while (result < min)
        {
            LoopGuard.LoopNotTooLarge();
            result += width;
        }
        while (result >= max + 1)
        {
            LoopGuard.LoopNotTooLarge();
            result -= width;
        }
        return result;
    }

    public static float Mirror(float v, float min, float max)
    {
        float result=v;
        float betweenStartPoint=0;

        LoopGuard.SafeStart();
        while (result< min || result >max)
        {
            LoopGuard.LoopNotTooLarge();
            if (result > max)
            {
                betweenStartPoint = result - max;
            }
            if (result < min)
            {
                betweenStartPoint = result-min;
            }
            // Reflects the overshoot back across the bound it crossed: Mirror(12, 0, 10) gives 8
            // and Mirror(-3, 0, 10) gives 3. It repeats while a reflection overshoots the other
            // side.
            result-=2*betweenStartPoint;
        }
        return result;
    }


    public static float Abs(this float v)
    {
        if (v < 0) { v =- v; }
        return v;
    }

    public static float AbsStatic(float v)
    {
        if (v < 0) { v = -v; }
        return v;
    }
    public static void AbsStaticDirect(ref float v)
    {
        v = Abs(v);
    }


    /// <summary>
    /// Moves v by speed toward target without passing it: with v = 0, speed = 3 and target = 5, one
    /// call gives 3 and the next gives 5.
    /// </summary>
    public static float Target(float v,float speed,float target)
    {
        if (v < target)
        {
            v += speed;
            if (v > target) { v = target; }
        }
        else if (v > target)

        {
            v -= speed;
            if (v < target) { v = target; }
        }
        return v;
    }

    public static float Distance(float v1,float v2)
    {
        return Mathf.Abs(v1-v2);
    }

    public static float AngleSign(float MyAngle,float TargetAngle)
    {
        // Mathf.Sign returns 1 for zero, so equal angles give 1.
        return Mathf.Sign(Mathf.DeltaAngle(MyAngle, TargetAngle));
    }


    public static float MinIsZero(this float v) { v = LockSmall(v, 0); return v; }

    public static void SmallToBig<T>(ref T ShouldSmaller,ref T ShouldBigger) where T:System.IComparable<T>
    {
        if (ShouldBigger.CompareTo(ShouldSmaller) < 0)
        {
            basic.Swap(ref ShouldBigger, ref ShouldSmaller);
        }
    }


    public static int Sign(float v)
    {
        // Unlike Mathf.Sign, zero gives 0.
        if (v == 0)return 0;
        if (v > 0)return 1;
        return -1;
    }
}
