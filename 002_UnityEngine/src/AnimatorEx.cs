using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AnimatorEx : MonoBehaviour {
	public Animator aAnimator;
	public string DelayPlayAnimatorStateName="";//延遲要播放的動畫狀態
	public float DelayPlayTime=1;//延遲播放時間
	//即 animatorPlay 的 animator延遲 DelayPlayTime 秒後 播放 DelayPlayAnimatorStateName
	IEnumerator Start () {

		//動畫播放
		yield return new WaitForSeconds(DelayPlayTime);
		// Start runs as a coroutine, so the state plays once, DelayPlayTime seconds after start.
		aAnimator.Play (DelayPlayAnimatorStateName);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
