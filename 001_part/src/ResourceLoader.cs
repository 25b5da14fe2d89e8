/*
 * Loads assets from Resources and keeps two kinds of cache. GetData and its typed shortcuts wrap
 * Resources.Load and log a message when nothing is found. GetResourceByURL returns a cached
 * WWWResult for each URL; on the first request it stores a placeholder with Usable false and
 * starts the GetResource coroutine, which later stores a finished entry under the same URL.
 * CycleCache reuses objects that a factory creates, and ResourceCache limits how many keys it
 * keeps.
 */
using geometry;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class ResourceLoader
{


    public static void preLoad<T>(string Path)where T:Object{
        // The loaded asset is discarded; the call is made only for the Resources.Load it performs.
        GetData<T>(Path);
    }

    public static T GetData<T>(string Path) where T : Object
    {
        T result = Resources.Load<T>(Path);
        // A missing path or a wrong type gives null, which is logged and returned, not thrown.
        if (result == null)
        {
            Debug.Log("該資源[" + Path + "]並不存在，傳回null。");
        }
        return result;
    }



    public static AudioClip GetMusic(string Path) { return GetData<AudioClip>(Path); }

    public static Sprite GetSprite(string Path) { return GetData<Sprite>(Path); }

    public static Texture2D GetImage(string Path) { return GetData<Texture2D>(Path); }

    public static Material GetMaterial(string Path) { return GetData<Material>(Path); }



    public static GameObject GetGameObject(string Path) { return GetData<GameObject>(Path); }

    public static TextAsset GetText(string Path) { return GetData<TextAsset>(Path); }


    [System.Serializable]
    public class Cache<T>
    {
        public bool Unlimit;
        public int Max=100;
    }


    public class CycleCache<T> : Cache<T>
    {
        private Queue<T> buffer = new Queue<T>();
        private System.Func<T> CreateData;

        public CycleCache(System.Func<T> CreateDataIn) { CreateData = CreateDataIn; }

        public T Get()
        {
            T data;
            // Takes a pooled item when one is queued, otherwise builds a new one with the factory.
            if (buffer.Count > 0)
            {
                data = buffer.Dequeue();
            }
            else
            {
                data = CreateData();
            }
            return data;
        }
        public void Recycle(T data)
        {
            // When the pool is full and Unlimit is off, the item is not kept.
            if (Unlimit || buffer.Count < Max)
            {
                buffer.Enqueue(data);
            }
        }
        public void Clear(){
            buffer.Clear();
        }
    }


    private static ResourceCache<WWWResult> URL_To_Resource;
    private static ResourceCache<WWWResult> GetResourceBox()
    {
        // InTimeGet only returns a value, so the result must be assigned back to the field to be
        // created once.
        URL_To_Resource = InTimeGet(URL_To_Resource, () => new ResourceCache<WWWResult>());
        return URL_To_Resource;
    }
    public static WWWResult GetResourceByURL(string URL)
    {
        var box = GetResourceBox();
        if (box.Contain(URL))
        {
            return box[URL];
        }


        Debug.Log("request");
        var r = new WWWResult()
        {
            Download = null,
            Usable = false
        };
        // The placeholder is stored before the download starts, so repeat requests for the same
        // URL return it instead of starting another download.
        box.Storage(URL, r);
        synchronous.behaviour.StartCoroutine(GetResource(URL));

        return r;
    }
    private static IEnumerator GetResource(string URL)// 異步 獲取資源
    {

        WWW www = new WWW(URL);
        yield return www;
        var box=GetResourceBox();
        // This stores a new WWWResult, not the placeholder returned earlier, so callers must call
        // GetResourceByURL again to see Usable become true.
        box[URL] = new WWWResult()
        {
            Usable = true,
            Download = www
        };

    }


    /// <summary>
    /// Keyed cache that also keeps its keys in insertion order. When the key count goes above Max,
    /// the oldest key is dropped; storing under a key that is already there keeps its place.
    /// </summary>
    public class ResourceCache<T> : Cache<T>
    {
        private Queue<string> queue = new Queue<string>();
        private EasyDictionary<string, T> StorageFinder = new EasyDictionary<string, T>();

        public void Storage(string name, T data)
        {
            if (!StorageFinder.ContainsKey(name)) queue.Enqueue(name);
            StorageFinder.EasySet(name, data);
            if (StorageFinder.Count > Max)
            {
                // Example with Max = 2: storing a, then b, then c leaves b and c.
                string key = queue.Dequeue();
                StorageFinder.Remove(key);
            }
        }
        public bool Contain(string name)
        {
            return StorageFinder.ContainsKey(name);
        }
        public T Get(string name)
        {
            return StorageFinder[name];
        }

        public T this[string name] { get { return Get(name); } set { Storage(name, value); } } 

    }
    public class WWWResult
    {
        public WWW Download;
        public bool Usable;
    }

    public static T InTimeGet<T>(T data,System.Func<T> IfNullBeforeCreate)
    {
        // For value types data is never null, so the factory is not called.
        if (data == null)
        {
            data = IfNullBeforeCreate();
        }
        return data;
    }
}
