/*
 * Switches groups of scene objects on and off by named state. GameObjectTable is filled in the
 * inspector with name-to-object pairs and state-to-names pairs. On first use these are copied into
 * lookup tables, and SetState then closes every listed object and opens only the objects named for
 * that state.
 */
using System;
using UnityEngine;

[Serializable]
public class StringWithName
{

	public string name="";
	public string Content="";
}
[Serializable]
public class StringWithGameObject
{

	public GameObject Content=null;
	public string name="";
}
[Serializable]
public class StringWithNameContainer:IndexableList<string,StringWithName>
{
}


public class GameObjectzControl {

	[Serializable]
	public class GameObjectTable{
		private bool SetupOver = false;

		/// <summary>
		/// This runs through CheckSetup on the first CloseAll or SetState, so later changes to the
		/// two arrays are not copied again by that path.
		/// </summary>
		public void Setup(){
			for(int i=0;i<StringWithGameObjectzImpoter.Length;i++){
				TextToGameObject.EasySet(StringWithGameObjectzImpoter [i].name, StringWithGameObjectzImpoter [i].Content);
			}
			for(int i=0;i<StringWithNamez.Length;i++){
				TextToTextz.EasySet(StringWithNamez [i].name, StringWithNamez [i].Content);
			}
			SetupOver = true;
		}

		private void CheckSetup(){
			if (SetupOver == false) {
				Setup ();
			}
		}

		public void CloseAll(){
			CheckSetup ();
			for(int i=0;i<TextToGameObject.Length;i++){
				TextToGameObject.list [i].SetActive (false);
			}
		}

		public void OnlyOpenOne(string name){
			CloseAll ();
			TextToGameObject [name].SetActive (true);
		}
		public void OnlyOpen(string namez){
			CloseAll ();
			if (string.IsNullOrEmpty(namez)) {
				return;
			}
			string[] split = namez.Split (',');
			for(int i=0;i<split.Length;i++){
				TextToGameObject [split [i]].SetActive (true);
			}
		}


		public void SetState(string state){
			CheckSetup ();
			if (string.IsNullOrEmpty(state)) {
				return;
			}
			// Example: a state "menu" mapped to "Title,Buttons" closes everything, then opens
			// Title and Buttons. Names are split on commas only, so spaces around them become part
			// of the name.
			OnlyOpen (TextToTextz [state]);
		}

		public StringWithGameObject[] StringWithGameObjectzImpoter = new StringWithGameObject[0];
		private IndexableList<string,GameObject> TextToGameObject=new IndexableList<string,GameObject>();

		public StringWithName[] StringWithNamez = new StringWithName[0];
		private IndexableList<string,string> TextToTextz=new IndexableList<string,string>();
	}
}
