/*
 * Scrolls the first child sideways by a tenth of each given distance, keeping its starting height
 * fixed.
 */
using UnityEngine;

public class Bg : MonoBehaviour {

    private Transform tranBg1;
    private float yBg1;
	// Use this for initialization
	void Start () {
        tranBg1 = transform.GetChild(0);
        yBg1 = tranBg1.position.y;
	}
	
	public void BgGo (float dentaDistance) 
    {
        tranBg1.position = new Vector2(tranBg1.position.x - dentaDistance / 10, yBg1);
	}
}
