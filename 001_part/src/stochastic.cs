/*
 * Random helpers built on UnityEngine.Random: probabilities, float and int values in ranges,
 * picking and drawing elements without repeats, and points in a circle or sphere.
 */
using System.Collections.Generic;

using UnityEngine;
using geometry;
public class stochastic{
    public static float MultiplyZeroToOne() { return Random.Range(0f, 1f); }


    public static bool Probability(float TrueProbability)
    { return (TrueProbability > MultiplyZeroToOne()); }

    public static bool YesOrNo(){return Probability(0.5f);}

    public static float DotValue(float from, float to) { return Random.Range(Mathf.Min(from,to),Mathf.Max(from,to)); }
    /// <summary>
    /// The upper bound moves to the float just below noIncludeMax, so Angle360 stays below 360.
    /// </summary>
    public static float DotValueNearTop(float min, float noIncludeMax){return Random.Range(min,System.MathF.BitDecrement(noIncludeMax));}

    public static float Angle360(){return DotValueNearTop(0,360);}



    /// <summary>
    /// Unity's int Range excludes its maximum, which is why 1 is added: Value(1, 6) gives 1 to 6 in
    /// either argument order.
    /// </summary>
    public static int Value(int from,int to) { return Random.Range(Mathf.Min(from,to),Mathf.Max(from,to)+1); }

    public static int PositiveOrNegative(){ if(YesOrNo()){return 1;} return -1;}
    public static int PositiveOrNegativeOrZero() { return Value(-1, 1); }

    public static int InValue(int Length){return Random.Range(0,Length);}



    /// <summary>
    /// The list or array must not be empty.
    /// </summary>
    public static T Child<T>(List<T> Arr){return Arr[InValue(Arr.Count)];}
    public static T Child<T>(params T[] Arr){return Arr[InValue(Arr.Length)];}



    public static T[] Shuffle<T>(List<T> Arr){return NoSameChild(Arr,Arr.Count);}

    public static T[] Shuffle<T>(T[] Arr){return NoSameChild(Arr,Arr.Length);}



    public static T[] NoSameChild<T>(List<T> Arr,int WantDifferentChildCount){return NoSameChild(Arr.ToArray(),WantDifferentChildCount);}


    /// <summary>
    /// Draws without replacement by removing each pick from a working copy, so each array position
    /// is used at most once; WantDifferentChildCount must not exceed the array length.
    /// </summary>
    public static T[] NoSameChild<T>(T[] Arr, int WantDifferentChildCount)
    {
        //來源清單
        List<T> maybeList = new List<T>();
        maybeList.AddRange(Arr);

        //最終結果
        T[] result = new T[WantDifferentChildCount];


        for (int i = 0; i < result.Length; i++)
        {
            int index = InValue(maybeList.Count);
            result[i]=(maybeList[index]);
            
            maybeList.RemoveAt(index);
        }
        //傳回結果
        return result;
    }


    public static Vector2 Circle(float Length){return Random.insideUnitCircle*Length;}

    public static Vector2 CircleRing(float Length){return VectorHelper.CreateVector2DByRotateAndLength(Angle360(), Length) ;}


    public static Vector3 Ball(float Length){return Random.insideUnitSphere*Length;}
    public static Vector3 BallRing(float Length){return Ball(Length).SetLength(Length);}




    public static bool InRange(float a,float v,float b){
        var range = new Range();
        range.SetRangeByTwoNumber(a, b);
        return range.In(v);
    }
}
