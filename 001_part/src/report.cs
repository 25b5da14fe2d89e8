/*
 * Debug logging helpers for arrays and null checks; every method writes through Debug.Log.
 */
using System.Text;
using UnityEngine;

public class report{
    public static void logArrayJustObject<T>(T[] arr){
        StringBuilder stringBuilder=new StringBuilder();
        foreach (var o in arr)
        {
            // Each element is followed by a comma, including the last one, and a null element
            // throws.
            stringBuilder.Append(o.ToString());
            stringBuilder.Append(",");
            
        }
        Debug.Log(stringBuilder.ToString());
        
    }
    /// <summary>
    /// This is an instance method, so it needs a report object to be called.
    /// </summary>
    public  void logArrayWithIndexAndValue<T>(T[] arr){
        StringBuilder stringBuilder=new StringBuilder();

        basic.ForEachIndexed(arr,(int i,T v)=>{
            
            stringBuilder.AppendFormat("{0}:{1}\n", i,v.ToString());
        });
        
        Debug.Log(stringBuilder.ToString());
        
    }
	public static bool isNull(object obj)
	{
		// Comparing as object uses reference equality, so a destroyed Unity object still counts as
		// not null.
		bool isNull=obj==null;
		if(obj==null)
		{
			Debug.Log("Null");

		}
		else
		{
			Debug.Log("["+obj.ToString()+"]有值");
		}
		return isNull;
	}
	public static bool WarnNull(object obj)
	{
		bool isNull=obj==null;
		if(obj==null)
		{
			Debug.Log("Null");

		}
		
		return isNull;
	}
}
