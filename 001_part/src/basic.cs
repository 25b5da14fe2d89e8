/*
 * General helpers: swapping and one-way copying through ref parameters, null fallbacks, indexed
 * loops, finding the extreme element of an array, and sending calls to a GameObject that may be
 * missing. weakCall routes through CallableMonoBehaviour.call, and MathUtil.SmallToBig relies on
 * Swap.
 */
using System;
using UnityEngine;

public class basic{
	public const object[] noLengthObjectArray =null;


	public static void Give<T>(ref T objLeft,ref T objRight,int ThrowDirection){
		{
			// A ThrowDirection of -1 copies left into right, 1 copies right into left, and any
			// other value changes nothing.
			switch(ThrowDirection){
			case -1:
				objRight = objLeft;
				break;
			case 1:
				objLeft = objRight;
				break;
			default:
                break;
			}
		}
	}
	public static void Swap<T>(ref T objLeft, ref T objRight){
		T a=objLeft;
		objLeft=objRight;
		objRight=a;
	}

	public static T DontNull<T>(T obj,Func<T> ifNull)
	{
		// ifNull runs only when obj is null.
		return obj == null ? ifNull() : obj;
	}




	public static void ForEachIndexed<T>(T[] arr,Action<int,T> action){
		for(int i=0;i<arr.Length;i++){
			action(i, arr [i]);
		}
	}

    public static void dalletroReverseFor<T>(T[] arr, Action<int, T> action)
    {
        for (int i = arr.Length-1; i >=0; --i)
        {
            action(i, arr[i]);
        }
    }

    public static void getBiggest<T>(T[] arr,out int findIndex,out T biggest) where T:System.IComparable<T>
    {
        getMeetFunc(arr,(a,b)=>a.CompareTo(b)>0,out findIndex,out biggest);
    }
    public static void getSmallest<T>(T[] arr,out int findIndex,out T smallest) where T:System.IComparable<T>
    {
        getMeetFunc(arr,(a,b)=>a.CompareTo(b)<0,out findIndex,out smallest);
    }
    public static void getMeetFunc<T>(T[] arr,Func<T,T,bool> func,out int findIndex,out T meet){
        // An empty array gives index -1 and the default value.
        if (arr.Length == 0) { findIndex = -1;meet=default(T); return;}

        findIndex=0;meet=arr[0];

        for (int i=0;i<arr.Length;i++){var cmp=arr[i];
            // Because func is strict, ties keep the earliest match: getBiggest on [3, 7, 7] gives
            // index 1.
            if(func(cmp,meet)){meet=cmp;findIndex=i;}
        }
    }




    public static void weakSendMessage(GameObject gameObject,string methodName,params object[] objz){
        // Unity's bool check also skips destroyed objects. objz is passed as a single array
        // argument, and a missing receiver is not an error.
        if(gameObject){
            gameObject.SendMessage(methodName, objz, SendMessageOptions.DontRequireReceiver);
        }
    }
    public static void weakCall(GameObject gameObject,string methodName,params object[] objz){
        if(gameObject){
            var callableMonoBehaviours=gameObject.GetComponents<CallableMonoBehaviour>();
            // With no extra arguments the no-argument handlers are used; otherwise the handlers
            // that take an object array are used.
            if(objz.Length==0){
                for (int i=0;i<callableMonoBehaviours.Length;++i) { var call=callableMonoBehaviours[i];
                    if(call){
                        call.call(methodName);
                    }
                };
            }else{
                for (int i=0;i<callableMonoBehaviours.Length;++i) { var call=callableMonoBehaviours[i];
                    if(call){
                        call.call(methodName,objz);
                    }
                };
            }
        }
    }
}
