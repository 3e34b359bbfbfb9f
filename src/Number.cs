/*
 * Hides both its parent and grandparent objects when Trigger runs.
 */
using UnityEngine;

public class Number : MonoBehaviour {
	public void Trigger() {
		transform.parent.gameObject.SetActive(false);
		transform.parent.parent.gameObject.SetActive(false);
	}
}
