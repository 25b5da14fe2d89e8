/*
 * Trigger area that keeps Monsterz as the monsters with at least one collider inside it, and
 * answers queries about them: tallest height, nearest, and nearest with no ground in between. Each
 * query works on the filtered copy from GetNoDeleteNullMonsterz, which leaves out destroyed, dead
 * and inactive monsters. Enter and exit events update insideColliderz first and then adjust
 * Monsterz from it.
 */
using System.Collections.Generic;
using UnityEngine;

public class MonsterChecker : MonoBehaviour
{
    public List<Monster> Monsterz;
    // Each collider inside and the monster it stands for, so a monster stays listed while any of
    // its colliders is inside.
    Dictionary<Collider2D, Monster> insideColliderz = new Dictionary<Collider2D, Monster>();

    /// <summary>
    /// Starts from 0, so an empty set returns 0 and no result is ever negative.
    /// </summary>
    public float GetMaxHeight()
    {
        List<Monster> noDeleteNullMonsterz = GetNoDeleteNullMonsterz();
        float maxHeight = 0;
        for (int i = 0; i < noDeleteNullMonsterz.Count; i++)
        {
            Monster monster = noDeleteNullMonsterz[i];
            if (monster.Height > maxHeight)
            {
                maxHeight = monster.Height;
            }
        }
        return maxHeight;
    }

    /// <summary>
    /// Returns null when no live monster is tracked; the strict less-than keeps the first of
    /// equally distant monsters. Distance is measured from center in 2D.
    /// </summary>
    public Monster GetNearest(Transform benchmark)
    {
        List<Monster> noDeleteNullMonsterz = GetNoDeleteNullMonsterz();
        Monster needMonster = null;
        float distance = float.PositiveInfinity;
        for (int i = 0; i < noDeleteNullMonsterz.Count; i++)
        {

            Monster monster = noDeleteNullMonsterz[i];
            float monsterDistance = Vector2.Distance(monster.center, benchmark.transform.position);

            if (monsterDistance < distance)
            {
                distance = monsterDistance;
                needMonster = monster;
            }
        }

        return needMonster;
    }

    /// <summary>
    /// First drops monsters hidden behind ground, then picks the nearest of the rest as GetNearest
    /// does. A linecast toward each center on the monster and scene-item layers finds the first
    /// such collider hit, and a second linecast on the ground layer runs only up to that hit point.
    /// A monster whose first linecast hits nothing is logged and skipped but stays in the list.
    /// </summary>
    public Monster GetNearestAndNoWallBetween(Transform benchmark)
    {
        List<Monster> noDeleteNullMonsterz = GetNoDeleteNullMonsterz();
        for (int i = 0; i < noDeleteNullMonsterz.Count; i++)
        {
            Monster monster = noDeleteNullMonsterz[i];
            RaycastHit2D ray = Physics2D.Linecast(benchmark.transform.position, monster.center, LayerMask.GetMask("monster", "scene-item"));
            if (!ray.collider)
            {
                print("error: no monster collider");
                continue;
            }
            var groundHits = Physics2D.LinecastAll(benchmark.position, ray.point, LayerMask.GetMask("ground"));
            if (groundHits.Length != 0)
            {
                // Stepping i back re-checks the element that shifted into slot i after RemoveAt.
                noDeleteNullMonsterz.RemoveAt(i);
                i--;
            }
        }

        // Same list object, not a copy; the name only marks that the ground filter has run.
        List<Monster> noWallBetweenMonsterz = noDeleteNullMonsterz;
        Monster needMonster = null;
        float distance = float.PositiveInfinity;
        for (int i = 0; i < noWallBetweenMonsterz.Count; i++)
        {

            Monster monster = noWallBetweenMonsterz[i];
            float monsterDistance = Vector2.Distance(monster.center, benchmark.transform.position);

            if (monsterDistance < distance)
            {
                distance = monsterDistance;
                needMonster = monster;
            }
        }

        return needMonster;
    }


    /// <summary>
    /// Works on a copy so filtering never alters the tracked Monsterz. The null test comes first so
    /// isDie and gameObject are not read from a destroyed monster, which Unity's == null also
    /// reports as null.
    /// </summary>
    public List<Monster> GetNoDeleteNullMonsterz()
    {
        List<Monster> NoDeleteNullMonsterz = new List<Monster>();
        NoDeleteNullMonsterz.AddRange(Monsterz);

        for (int i = 0; i < NoDeleteNullMonsterz.Count; i++)
        {
            Monster monster = NoDeleteNullMonsterz[i];
            if (monster == null || monster.isDie || !monster.gameObject.activeInHierarchy)
            {
                NoDeleteNullMonsterz.RemoveAt(i);
                i--;
            }
        }

        return NoDeleteNullMonsterz;
    }


    void FixedUpdate()
    {

    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter2D(Collider2D aCollider2D)
    {
        // Colliders on the LayerMap.SenseArea layer are ignored.
        if (aCollider2D.gameObject.layer == LayerMap.SenseArea)
        {
            return;
        }
        Monster aMonster;
        // A DontUpperSend collider only counts a Monster on its own object; other colliders also
        // search their parents.
        if (aCollider2D.GetComponent<DontUpperSend>())
        {
            aMonster = aCollider2D.GetComponent<Monster>();
        }
        else
        {
            aMonster = aCollider2D.GetComponentInParent<Monster>();
        }
        if (aMonster)
        {
            // The indexer overwrites an existing key instead of throwing, and the Contains check
            // keeps Monsterz free of duplicates.
            insideColliderz[aCollider2D] = aMonster;
            if (!Monsterz.Contains(aMonster)) Monsterz.Add(aMonster);
            return;
        }


        // Colliders with no Monster found fall back to a MonsterBody and count as its monster.
        MonsterBody aMonsterBody = aCollider2D.GetComponent<MonsterBody>();
        if (aMonsterBody)
        {
            insideColliderz[aCollider2D] = aMonsterBody.monster;
            if (!Monsterz.Contains(aMonsterBody.monster))
            {
                Monsterz.Add(aMonsterBody.monster);
            }
            return;
        }
    }
    private void OnTriggerExit2D(Collider2D aCollider2D)
    {
        // Removing this collider first means the monster leaves Monsterz only when no other inside
        // collider maps to it: with two colliders inside, the first exit keeps it listed and the
        // second removes it.
        insideColliderz.Remove(aCollider2D);
        Monster aMonster = aCollider2D.GetComponentInParent<Monster>();
        if (aMonster)
        {
            if (!insideColliderz.ContainsValue(aMonster)) Monsterz.Remove(aMonster);
            return;
        }

        MonsterBody aMonsterBody = aCollider2D.GetComponent<MonsterBody>();
        if (aMonsterBody)
        {
            if (!insideColliderz.ContainsValue(aMonsterBody.monster)) Monsterz.Remove(aMonsterBody.monster);
            return;
        }
    }
}
