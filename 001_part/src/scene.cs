/*
 * Finds, creates, parents, destroys and loads scene objects by name. Lookups go through
 * GameObject.Find, so only active objects are seen, and Get logs a line when nothing is found.
 * CreateOrKeep builds a slash-separated path of objects and reuses each part that already exists.
 * Go and Restart load scenes by name and log a failure instead of throwing it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class scene{

    public static GameObject Keep(string Name){
        // The exact lookup is tried first, and the path is built part by part only when it fails.
        var GO=GetOrNull(Name);
        if(!GO){
            GO=CreateOrKeep(Name);
        }
        return GO;
    }
	public static GameObject GetOrNull(string Name){
		GameObject  res =GameObject.Find(Name);
		return res;
	}

    public static void GoFirstScene()
    {
        SceneManager.LoadScene(0);
    }

    public static GameObject Get(string Name)
    {
        GameObject result = GetOrNull(Name);
        if (result)
        {
            return result;
        }
        Debug.Log("找不到[" + Name + "]，所以傳回null。");
        return null;
    }



    /// <summary>
    /// Includes inactive objects and objects that are not in the scene, such as loaded prefabs.
    /// </summary>
    public static GameObject[] GetAll() { return Resources.FindObjectsOfTypeAll<GameObject>(); }

    public static bool Contains(string Name) { return GetOrNull(Name) != null; }

    public static GameObject CreateOrKeep(string Name)
    {
        // Example: "UI/Panel/Button" finds or creates an object named UI, then a direct child
        // Panel under it, then a direct child Button, and returns Button.
        string[] arr = Name.Split('/');
        GameObject result=null;
        if (arr.Length != 0)
        {
            string first=arr[0];
            // The first part is matched by GameObject.Find anywhere among active objects, not only
            // at the root.
            result = GetOrNull(first);
            if (result == null)
            {
                GameObject kid = Create();
                kid.name = first;
                result = kid;
            }
            
            for (int i=1;i<arr.Length;i++)
            {
                var childName = arr[i];      
                var kidInResult=result.transform.Find(childName);
                if (kidInResult == null)
                {
                    GameObject kid = AddUnder(result);
                    kid.name = childName;
                    result = kid;
                }
                else
                {
                    result = kidInResult.gameObject;
                }
            }
        }
        return result;
    }


    public static GameObject Create() { return new GameObject(); }
    public static GameObject Create(string Name){ return new GameObject(Name); }

    public static GameObject Add(GameObject Mother) { return GameObject.Instantiate(Mother); }

    public static GameObject AddUnder(GameObject Parent)
    {
        GameObject newObj = Create();
        newObj.transform.SetParent(Parent.transform);
        return newObj;
    }
    public static GameObject AddUnder(GameObject Mother, string Parent)
    {
        GameObject newObj = Add(Mother);
        newObj.transform.SetParent(Get(Parent).transform);
        return newObj; 
    }
    public static GameObject AddUnder(GameObject Mother, GameObject Parent)
    {
        GameObject newObj = Add(Mother);
        newObj.transform.SetParent(Parent.transform);
        return newObj;
    }



    /// <summary>
    /// Destroy is deferred to the end of the frame.
    /// </summary>
    public static void Remove(string Name) { GameObject.Destroy(Get(Name)); }
    public static void Remove(GameObject Obj) { GameObject.Destroy(Obj); }
    /// <summary>
    /// Because Destroy is deferred, each object is also deactivated, which hides it from
    /// GameObject.Find and lets the loop reach the next object with that name.
    /// </summary>
    public static void RemoveAllSameName(string Name) { GameObject a; while ((a = Get(Name))) { a.SetActive(false); Remove(a); }  }

    public static void RemoveAll(params string[] Namez)
    {
        foreach(var N in Namez)
        {
            Remove(N);
        }
    }




    


    public static string Name{get { return SceneManager.GetActiveScene().name; } }

    public static void Go(string NewSceneName)
    {
        try
        {
            SceneManager.LoadScene(NewSceneName);
            Debug.Log("進入了新的場景[" + NewSceneName + "]");

        }
        catch
        {
            Debug.Log("[" + NewSceneName + "]不存在");
        }
    }

    public static void Restart()
    {
        Debug.Log("重載入場景");

        Go(Name);
    }


}
