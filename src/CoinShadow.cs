/*
 * Shows the assigned shadow object at once, with no delay or placement logic.
 */
using UnityEngine;

public class CoinShadow : MonoBehaviour, IitemShadow {
	public GameObject shadow;

	public void SetUpShadow() {
		shadow.SetActive(true);
	}
}
