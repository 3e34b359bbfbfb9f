/*
 * Shows a heart item's shadow 0.9 seconds after setup, placing it at one of four preset points
 * chosen by the heart's z rotation.
 */
using UnityEngine;
using System.Collections;

public class HeartShadow : MonoBehaviour, IitemShadow {
	private Transform tranHeart;
	public Transform tranShadow;
	public Transform[] tranPosShawdow;

	public void SetUpShadow() {
		tranHeart = gameObject.transform;
		StartCoroutine(TurnOnShawdow());
	}

	private IEnumerator TurnOnShawdow() {
		yield return new WaitForSeconds(0.9f);

		float rotateZ = tranHeart.rotation.eulerAngles.z;
		tranShadow.gameObject.SetActive(true);
		tranShadow.rotation = Quaternion.identity;

		// eulerAngles gives 0–360, so the 320–330 and 285–295 bands cover tilts the other way; an
		// angle in no band, such as 32 or 0, leaves the shadow where it was.
		if(rotateZ > 15 && rotateZ < 30) 
			tranShadow.position = tranPosShawdow[0].position;
		else if(rotateZ > 35 && rotateZ < 45)
			tranShadow.position = tranPosShawdow[1].position;
		else if(rotateZ > 320 && rotateZ < 330)
			tranShadow.position = tranPosShawdow[2].position;
		else if(rotateZ > 285 && rotateZ < 295)
			tranShadow.position = tranPosShawdow[3].position;
	}
}
