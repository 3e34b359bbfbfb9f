using UnityEngine;
using System.Collections;

public class Earthquake : MonoBehaviour
{

	public float shakeAmount, offsetRestartX;
	public float timeEarthquake, timeNotEarthquake;
	private bool isEarthquake = false;
	private float time;
	private Transform tranBtnPlay;
	private Vector3 posStart;

	void Start ()
	{
		tranBtnPlay = gameObject.transform; 
		StartCoroutine (Shake ());
	}

	public void SetDisable(){
		if (tranBtnPlay != null) {
			tranBtnPlay.position = 	posStart;
		}
	}

	/// <summary>
	/// Each run flips the phase, waits for it, then starts a fresh coroutine. The first run begins
	/// shaking for timeEarthquake seconds. posStart is re-captured as each shaking phase begins,
	/// while the object is at rest.
	/// </summary>
	IEnumerator Shake ()
	{
		if (isEarthquake) {
			time = timeNotEarthquake;
			isEarthquake = false;
		} else {
			posStart = tranBtnPlay.position;
			time = timeEarthquake;	
			isEarthquake = true;
		}
		yield return new WaitForSeconds (time);
		StartCoroutine (Shake ());
	}

	void Update ()
	{
		if (isEarthquake) {
			tranBtnPlay.position += Random.insideUnitSphere * shakeAmount;

			float xShake = tranBtnPlay.position.x ;
			// Snap back once x drifts more than offsetRestartX from posStart, so the jitter stays
			// within that range.
			if (xShake > posStart.x + offsetRestartX || xShake < posStart.x - offsetRestartX) {
				tranBtnPlay.position = posStart;
			}
		}else {
			tranBtnPlay.position = 	posStart;
		}
			
	}

}
