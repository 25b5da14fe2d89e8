/*
 * Holds one attack's attacker, damage, element and kind, plus a static list shared by every Attack
 * that records registered instances; register adds an instance and unregister removes it.
 */
using System.Collections.Generic;
using UnityEngine;

//攻擊資料
//  以register/unregister管理已登記之攻擊
[System.Serializable]
public class Attack
{
    public GameObject Attacker;//攻擊者
    public float hurt;//傷害值
    public Property property;//攻擊屬性
    public Type type;//攻擊類型

    static List<Attack> manageList = new List<Attack>();//已登記之攻擊

    public static void clear()
    {
        manageList.Clear();
    }
    public static bool isRegister(Attack attack)
    {
        return manageList.Contains(attack);
    }
    public static void register(Attack attack)
    {
        // The check keeps each instance in the list at most once, so one unregister always takes
        // it out again.
        if (!isRegister(attack))
        {
            manageList.Add(attack);
        }
    }
    public static void unregister(Attack attack)
    {
        manageList.Remove(attack);
    }

    public enum Property
    {
        none,
        fire,
        cold,
    }
    public enum Type
    {
        normal,
        shot,
    }
}
