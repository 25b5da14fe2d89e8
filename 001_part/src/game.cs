/*
 * Logs a message, then calls Application.Quit, which the Unity editor ignores.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class game{
	public static void Quit(){
		Debug.Log("遊戲關閉");
		Application.Quit();
	}
    
}
