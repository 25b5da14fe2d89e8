/*
 * String extensions for counting and removing substrings, taking substrings with clamped bounds,
 * and collapsing repeated spaces.
 */
using UnityEngine;

public static class exString {
    public static int How(this string r,string FindWord)
    {
     // This counts removed characters, not matches: "abab".How("ab") is 4.
     return r.Length - Kill(r,FindWord).Length;
    }




    public static string Kill(this string r,string kill)
    {
        return r.Replace(kill, "");
    }




    public static string SubStringInLength(this string r,int Start,int Length)
    {
        // Bounds are clamped instead of throwing: "hello".SubStringInLength(3, 10) gives "lo".
        Start=MathUtil.Lock(Start,0,r.Length);
        Length=MathUtil.Lock(Length,0,r.Length-Start);
        return r.Substring(Start, Length);
    }
    public static string SubStringBetween(this string r,int Start,int To) { 

        return r.SubStringInLength(Start, To-Start);
    }
    public static string OnlyOneSpace(this string r)
    {
        int LastIndex=0;
        do{
            LastIndex=r.IndexOf("  ");
            r=r.Replace("  "," ");
        }while(LastIndex != -1);
        return r;
    }
}
