/*
 * Loops a double blink on the eyes object: one second open, off-on-off-on in 0.1-second steps,
 * then two seconds open, 3.3 seconds per cycle.
 */
using UnityEngine;
using System.Collections;

public class Stickman : MonoBehaviour
{

	public GameObject eyes;

	void Start ()
	{
		StartCoroutine (Blink());
	}

	IEnumerator Blink ()
	{
		while (true) {
			yield return new WaitForSeconds (1.0f); 

			eyes.SetActive (false);
			yield return new WaitForSeconds (0.1f); 

			eyes.SetActive (true);
			yield return new WaitForSeconds (0.1f); 

			eyes.SetActive (false);
			yield return new WaitForSeconds (0.1f); 

			eyes.SetActive (true);
	
			yield return new WaitForSeconds (2.0f); 

		}

	}
}
