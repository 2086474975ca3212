/*
 * Hint base for the running shelf: each page shown sends StopRunSetPosition to the object tagged
 * HashiruTansu.
 */
using UnityEngine;

//　会議室　走る棚のベース
public class HintBaseTansu : HintBase{

	protected override void BackUpGameObjectState(){


	}

	protected override void SetObjectState(){
		GameObject.FindWithTag("HashiruTansu").gameObject.SendMessage("StopRunSetPosition");
	}

	protected override void RestoreGameObject(){
	}
}
