using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pool of copies of original, made under this object (the text layout group) and kept in display
/// order: created holds them in list order, which is also their order among the siblings. clear
/// hides them and keeps them for reuse, so a reused object may still carry the Text or Image of
/// its last use (EffectTextShower swaps them).
/// </summary>
public class EasyCreateDelete : MonoBehaviour
{
    public GameObject original;
    readonly List<GameObject> created = new List<GameObject>();
    readonly List<GameObject> unused = new List<GameObject>();

    public GameObject Create()
    {
        var go = take();
        created.Add(go);
        return go;
    }

    /// <summary>
    /// Puts the new object right after created[index], in the list and among the siblings, so
    /// the entries behind it keep their order. Example: index 2 gives the new object index 3.
    /// </summary>
    public GameObject InsertForNoMess(int index)
    {
        var go = take();
        go.transform.SetSiblingIndex(created[index].transform.GetSiblingIndex() + 1);
        created.Insert(index + 1, go);
        return go;
    }

    public void clear()
    {
        foreach (var go in created)
        {
            if (go)
            {
                go.SetActive(false);
                unused.Add(go);
            }
        }

        created.Clear();
    }

    /// <summary>
    /// Returns an active object placed last among the siblings, reused or newly copied.
    /// </summary>
    GameObject take()
    {
        GameObject go;
        if (unused.Count > 0)
        {
            go = unused[unused.Count - 1];
            unused.RemoveAt(unused.Count - 1);
        }
        else
        {
            go = Instantiate(original, transform);
        }

        go.transform.SetAsLastSibling();
        go.SetActive(true);
        return go;
    }
}
