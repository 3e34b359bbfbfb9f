/*
 * Spawns pooled particle effects without end, at random intervals and random horizontal positions,
 * using one of three height and sorting setups. Each pass takes one pooled object, places it, and
 * then sets the sorting layer and order on it and on its direct children.
 */
using UnityEngine;
using System.Collections;

public class SoulSpawn : MonoBehaviour {
	private PoolingController poolingController;
	public Transform[] tranPosSoul;

	void Start () {
		poolingController = GameObject.FindGameObjectWithTag("GameController").GetComponent<PoolingController>();
		StartCoroutine(Spawn());
	}

	private IEnumerator Spawn() {
		while(true) {
			// The integer overload excludes the max, so the wait is 2 or 3 seconds.
			yield return new WaitForSeconds(Random.Range(2,4));
			// Integer range 3..5 picks pooling types 3, 4 or 5; the enum order must keep skull
			// types there.
			GameObject skull = poolingController.GetGoPooling((TypePooling)(Random.Range(3,6)));
			skull.SetActive(true);

			// pos 1 and pos 2 each have a one-in-six chance; the other four values share the third
			// setup at tranPosSoul[0].
			int pos = Random.Range(0,6);
			float posX = Random.Range(-5f,5f);
			int direction = Random.Range(0,2);
			if(direction == 0) posX *= (-1f);

			string layout = string.Empty;
			int order;
			if(pos == 1) {
				layout = "Bg";
				order = 15;
				skull.transform.position = new Vector2(posX, tranPosSoul[pos].position.y );
			} 
			else if(pos == 2) {
				layout = "Top";
				order = 0;
				skull.transform.position = new Vector2(posX, tranPosSoul[pos].position.y );
			} 
			else {
				layout = "Bg";
				order = 7;
				skull.transform.position = new Vector2(posX, tranPosSoul[0].position.y );
			}
			SetLayout(skull, layout, order);
		}
	}

	private void SetLayout(GameObject soulSkull, string layout, int order) {
		Transform spawn = soulSkull.transform;
		Renderer renderer = spawn.GetComponent<ParticleSystem>().GetComponent<Renderer>();
		renderer.sortingLayerName = layout;
		renderer.sortingOrder = order;

		// Only direct children are updated, and each one must carry a ParticleSystem.
		for(int i = 0; i < spawn.childCount; i++) {
			renderer = spawn.GetChild(i).GetComponent<ParticleSystem>().GetComponent<Renderer>();
			renderer.sortingLayerName = layout;
			renderer.sortingOrder = order;
		}
	}
}
