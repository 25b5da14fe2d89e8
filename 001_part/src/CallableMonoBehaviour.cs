/*
 * Lets callers invoke behaviour by a string name. The call overloads look the name up in the
 * matching dictionary, and a name with no registered handler is silently ignored.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CallableMonoBehaviour:MonoBehaviour,ICallable{

    public Dictionary<string,Action<object[]>> argMethodz{get; private set; } = new Dictionary<string, Action<object[]>>(); 
    public Dictionary<string,Action> noArgMethodz{get; private set; } =new Dictionary<string, Action>(); 
    
    public void call(string name,params object[] objz){
        if(argMethodz.ContainsKey(name)){
            argMethodz[name](objz);
        }
    }
    public void call(string name){
        if(noArgMethodz.ContainsKey(name)){
            noArgMethodz[name]();
        }
    }
}
