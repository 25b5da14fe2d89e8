/*
 * Base monster type: Start adds each instance to GameManager.AliveMonsterz and OnDestroy removes
 * it, and the Top and Bottom marker objects yield its center point and its height.
 */
using System.Collections.Generic;
using UnityEngine;

public class Monster : MonoBehaviour
{
    public GameObject bloodPosition;
    public GameObject Top;
    public GameObject Bottom;
    public Vector2 center
    {
        get
        {
            // Without both markers, center logs an error and falls back to the transform's
            // position; Height has no such fallback.
            if (!Top || !Bottom)
            {
                print("Error No center:" + name);
                return transform.position;
            }
            return (Top.transform.position + Bottom.transform.position) / 2;
        }
    }

    public float Height
    {
        get
        {
            return Top.transform.position.y - Bottom.transform.position.y;
        }
    }

    public virtual bool isDie
    {
        get; internal set;
    }

        virtual internal void OnDestroy()
    {
        GameManager.AliveMonsterz.Remove(this);
    }

    virtual internal void Start()
    {
        GameManager.AliveMonsterz.Add(this);
    }

    void Update()
    {

    }
}
