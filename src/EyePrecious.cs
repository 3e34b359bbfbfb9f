/*
 * Makes the eye sprite blink twice in a cycle of about 4.45 seconds (1 + 3 × 0.15 + 3). A random
 * start delay of up to 3 seconds keeps several eyes out of step.
 */
using System.Collections;
using UnityEngine;

public class EyePrecious : MonoBehaviour
{

	private SpriteRenderer spriteEye;

	// Use this for initialization
	void Start ()
	{
		spriteEye = gameObject.GetComponent<SpriteRenderer>();
	    StartCoroutine(Blink(Random.Range(0f, 3f)));
	}

	IEnumerator Blink(float timeWait)
	{
        yield return new WaitForSeconds(timeWait);

		while (true)
		{
			yield return new WaitForSeconds(1f);

			// Blinking toggles only the renderer, so the object and its other components stay
			// active.
			spriteEye.enabled = false;
			yield return new WaitForSeconds(0.15f);

			spriteEye.enabled = true;
			yield return new WaitForSeconds(0.15f);

			spriteEye.enabled = false;
			yield return new WaitForSeconds(0.15f);

			spriteEye.enabled = true;

			yield return new WaitForSeconds(3f);
		}
	}

}
