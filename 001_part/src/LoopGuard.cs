/*
 * Uses one shared static counter. SafeStart resets it, and each LoopNotTooLarge call throws once
 * the count passes 10000.
 */
using UnityEngine;
public class LoopGuard{
    const int max = 10000;

    static int count = 0;
    public static void SafeStart(){
        count = 0;
    }
     
    public static void LoopNotTooLarge(){
        if (++count > max) {
            throw new UnityException("超過安全範圍的迴圈!");
        }
    }
}
