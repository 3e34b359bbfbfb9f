/*
 * Each frame moves this object toward tranEnd at two units per second, and snaps it back to
 * tranStart once it is within 0.1 units, so the motion repeats.
 */
using UnityEngine;

public class Hand : MonoBehaviour
{
    public Transform tranStart;
    public Transform tranEnd;
    private Transform tranHand;

    // Use this for initialization
    private void Start()
    {
        tranHand = gameObject.transform;
    }

    // Update is called once per frame
    private void Update()
    {
        if (Vector3.Distance(tranHand.position, tranEnd.position) < 0.1f)
        {
            tranHand.position = tranStart.position;
        }

        tranHand.position = Vector3.MoveTowards(tranHand.position, tranEnd.position, 2f * Time.deltaTime);
    }
}
