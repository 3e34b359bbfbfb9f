/*
 * Every five seconds, snaps this object back to tranLightStart and tweens it along the path named
 * PathLight over five seconds, looping forever.
 */
using UnityEngine;
using System.Collections;

public class LightSword : MonoBehaviour
{

	public Transform tranLightStart;

	void Start ()
	{
		StartCoroutine (Light (5.0f));
	}

	IEnumerator Light (float waitTime)
	{
		while (true) {
			gameObject.transform.position = tranLightStart.position;
			iTween.MoveTo (gameObject, iTween.Hash ("path", iTweenPath.GetPath ("PathLight"), "time", 5)); 
			yield return new WaitForSeconds (waitTime); 
		}
	}
}
