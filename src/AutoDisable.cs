/*
 * Coroutine that waits timeDisable seconds, then deactivates this game object.
 */
using System.Collections;
using UnityEngine;

public class AutoDisable : MonoBehaviour
{
    public int timeDisable;

    public IEnumerator Disable()
    {
        yield return new WaitForSeconds(timeDisable);
        gameObject.SetActive(false);
    }
}
