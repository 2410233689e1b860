/*
 * Switches both behavior actions on while a hand-tagged collider stays in this trigger; any
 * collider leaving turns off only enable.
 */
using UnityEngine;

public class rowMove : MonoBehaviour {
	public EnableBehaviorAction enable;
	public DisableBehaviorAction disable;

	void OnTriggerStay(Collider col){
						if(col.gameObject.tag == "HandRight" || col.gameObject.tag == "HandLeft" ){
							enable.enabled = true;
							disable.enabled = true;
						}
	}

	void OnTriggerExit(Collider col){
		enable.enabled = false;
	}
}
