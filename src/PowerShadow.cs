/*
 * Shows a power item's shadow 0.9 seconds after setup at one of five preset points chosen by the
 * item's z rotation, then clears the shadow's rotation.
 */
using UnityEngine;
using System.Collections;

public class PowerShadow : MonoBehaviour, IitemShadow {
	private Transform tranPower;
	public Transform tranShadow;
	public Transform[] tranPosShawdow;
	
	public void SetUpShadow() {
		tranPower = gameObject.transform;
		StartCoroutine(TurnOnShawdow());
	}
	
	private IEnumerator TurnOnShawdow() {
		yield return new WaitForSeconds(0.9f);
		tranShadow.gameObject.SetActive(true);
		
		float rotateZ = tranPower.rotation.eulerAngles.z;
		// The first band wraps around 0, so 358 and 2 degrees both pick point 0; an angle in no
		// band, such as 100, keeps the previous position.
		if(rotateZ > 355 || rotateZ < 5) 
			tranShadow.position = tranPosShawdow[0].position;
		else if(rotateZ > 85 && rotateZ < 95)
			tranShadow.position = tranPosShawdow[1].position;
		else if(rotateZ > 125 && rotateZ < 135)
			tranShadow.position = tranPosShawdow[2].position;
		else if(rotateZ > 225 && rotateZ < 235)
			tranShadow.position = tranPosShawdow[3].position;
		else if(rotateZ > 265 && rotateZ < 275)
			tranShadow.position = tranPosShawdow[4].position;

		tranShadow.rotation = Quaternion.identity;
	}
}
