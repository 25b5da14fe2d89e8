/*
 * Moves a follower only along X toward a goal point taken from the target player's position.
 * TargetPlayer must be set before Init, because Init reads the player's position to seed GoPoint.
 * Follow then runs each frame: SenseTimer decides when GoPoint is refreshed, the follower stops
 * within NearDistance, and it turns by flipping the sign of its X scale.
 */
using UnityEngine;
using System;

//用途：使觸發對象水平追蹤目標玩家(只會水平追蹤)
//使用方式:
//	1.以Init設置觸發對象
//	2.呼叫Follow去追蹤
[Serializable]
public class FollowPlayer {
	public Vector3 GoPoint;  //追蹤目的地之存放點
	public float NearDistance;//當與玩家間 Xpos 距離 小於等於此數值時停止追蹤
	public PlayerControl TargetPlayer;//目標玩家。 供UpdateTargetByPlayerPosition()存取位置用
	public float Speed = 5;//追蹤速度	
	public Transform thisTransform;//觸發對象之Transform
	public Trigger.Time SenseTimer;//感測時鐘
	//檢測是否到達指標處	
	public bool Pause{
		get{
			tre.Set (thisTransform);
			return Mathf.Approximately(tre.xPos,GoPoint.x);
		}
	}
	public void FacePlayer(){
		tre.Set (thisTransform);
		if(TargetPlayer.transform.position.x<=tre.xPos){
			tre.xLocalScale = 1f;
		}else if(TargetPlayer.transform.position.x> tre.xPos){
			tre.xLocalScale = -1f;
		}		
	}
	//追蹤
	public bool Follow(){
        
        //感測時鐘觸發時，重抓玩家座標
        if (SenseTimer.Trigger()){
			GoPoint = TargetPlayer.transform.position;
		}
		//如果在X軸上已接近
		if(NearDistance>=MathUtil.Distance(TargetPlayer.transform.position.x,thisTransform.position.x)){
			GoPoint=thisTransform.position;
			//看向正確方向			
			tre.Set(thisTransform);
			if(!Mathf.Approximately(tre.xPos,TargetPlayer.transform.position.x)){
				if(TargetPlayer.transform.position.x<tre.xPos){
					tre.xLocalScale = 1f;
				} else{
					tre.xLocalScale=-1f;
				}
				return false;
			}
			return false;
		} 
		//沿X軸靠近
		tre.Set(thisTransform);
		// At Speed 5 and a DeltaTime of 0.02 the follower moves 0.1 units per call, never past
		// GoPoint.x; true is returned only while it has not reached it.
		tre.xPos = Mathf.MoveTowards(tre.xPos,GoPoint.x,GameTimer.DeltaTime*Speed);
		//看向正確方向
		if(!Mathf.Approximately(tre.xPos,GoPoint.x)){			
			if(GoPoint.x<tre.xPos){
				tre.xLocalScale = 1f;
			} else{
				tre.xLocalScale=-1f;
			}			
			return true;
		} 
		return false;
	}
	public void Init (Transform FollowerTransform){
		thisTransform = FollowerTransform;
		UpdateTargetByPlayerPosition ();
	}
	//向移動目的地移動
	public void MoveToTarget(){
		tre.Set (thisTransform);
		tre.xPos = Mathf.MoveTowards(tre.xPos,GoPoint.x,GameTimer.DeltaTime*Speed);
	}
	public void SetTargetPlayer(PlayerControl target){
		TargetPlayer = target;
	}
	//依目標玩家目前位置更新目前指標
	public void UpdateTargetByPlayerPosition(){
		GoPoint = TargetPlayer.transform.position;		
	}	
}
