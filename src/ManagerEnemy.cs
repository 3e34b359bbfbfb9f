/*
 * Reads the selected level's enemy list and spawns those enemies over time. Awake loads the data
 * and starts a coroutine that turns each entry into per-type spawn tickets. The coroutine reports
 * the total to the canvas, then releases random tickets every two seconds while fewer than four
 * tracked enemies are alive. Levels 5 and up add one large enemy at the end. Enemies drop out of
 * the tracked list through RemoveEnemy, which frees a slot for the next spawn.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using Assets.Play.Scripts.ReadFile;

public class ManagerEnemy : MonoBehaviour {
	// Các tham số điều khiển số lượng zombie sinh ra
	private IList<GameObject> lsEnemy;
	private IList<Assets.Play.Scripts.ReadFile.Enemy> lsEnemyRead;
	public GameObject[] preEnemy;
	/// <summary>
	/// Indexed by prefab index and filled from the level data, so types missing from the level stay
	/// 0.
	/// </summary>
	private int[] intelligentEnemy;
	// Additional parameter
	private int[] lifeEnemy;
	public Transform[] tranPosSpawn;
	// parent in Hirarechy
	public Transform _Dynamic;
	private CanvasController canvasController;

	void Awake() {
		// init parameter with enemy count
		intelligentEnemy = new int[preEnemy.Length];
	 	lifeEnemy = new int[preEnemy.Length];
		canvasController = gameObject.GetComponent<CanvasController>();
		lsEnemy = new List<GameObject>();
		lsEnemyRead = ReadJsonLevel.Read(Assets.Scripts.Select.SelectController.levelSelect);

		StartCoroutine(SpawnEnemyInLevel());
	}
	
	IEnumerator SpawnEnemyInLevel() {
		List<int> enemyCanSpawns = new List<int>();
		for(int i = 0; i < lsEnemyRead.Count; i++) {
			// typeEnemy must be a valid index into preEnemy; a later entry with the same type
			// overwrites its life and intelligence.
			lifeEnemy[lsEnemyRead[i].typeEnemy] = lsEnemyRead[i].life; 
			intelligentEnemy[lsEnemyRead[i].typeEnemy] = lsEnemyRead[i].intelligent;
			for(int j = 0; j < lsEnemyRead[i].numberEnemy; j++) {
				enemyCanSpawns.Add(lsEnemyRead[i].typeEnemy);
			}
		}
		// Counts the extra large enemy spawned at the end, e.g. 6 tickets give a start count of 7.
		if(Assets.Scripts.Select.SelectController.levelSelect >= 5) 
			canvasController.SetEnemyStart(enemyCanSpawns.Count + 1);
		else 
			canvasController.SetEnemyStart(enemyCanSpawns.Count);

		// random enemy spawn max 4
		while(enemyCanSpawns.Count > 0) {
			if(lsEnemy.Count < 4) {
				int indexEnemy = Random.Range(0, enemyCanSpawns.Count);
				int posAppear = Random.Range(0,2);
				int typeEnemy = enemyCanSpawns[indexEnemy];
				GameObject goEnemy = Instantiate(preEnemy[typeEnemy], 
				                      tranPosSpawn[posAppear].position, Quaternion.identity);
				lsEnemy.Add(goEnemy);
				goEnemy.GetComponent<EnemyControl>().Init((PosAppear)posAppear, 
				                                          lifeEnemy[typeEnemy], 
				                                          intelligentEnemy[typeEnemy], 
				                                          EnemyControl.SCALE_DEFAULT);
				goEnemy.transform.parent = _Dynamic;
				enemyCanSpawns.RemoveAt(indexEnemy);
			}
			yield return new WaitForSeconds(2f);
		}
		yield return new WaitForSeconds(1f);
		if(Assets.Scripts.Select.SelectController.levelSelect >= 5) {
			// This enemy is never added to lsEnemy, so it takes no spawn slot and SetAllZombieDie
			// does not reach it; it gets 15 life and scale 2.
			int typeEnemy = Random.Range(0, intelligentEnemy.Length); 
			int posAppear = Random.Range(0,2); 
			GameObject goEnemy = Instantiate(preEnemy[typeEnemy], 
			                                 tranPosSpawn[posAppear].position, Quaternion.identity);
			goEnemy.GetComponent<EnemyControl>().Init((PosAppear)posAppear, 
			                                          15, 
			                                          intelligentEnemy[typeEnemy], 
			                                          2f);
			goEnemy.transform.parent = _Dynamic;
		}
	}
		

	public IList<GameObject> GetListEnemy() {
		return lsEnemy;
	}

	public void RemoveEnemy(GameObject enemy) {
		lsEnemy.Remove(enemy);
	}

	public void SetAllZombieDie() {
		for(int i = 0; i < lsEnemy.Count; i++) {
			// 100 damage with a zero effect position kills each enemy without a hit effect; an
			// enemy still stunned from a hit ignores it.
			lsEnemy[i].GetComponent<EnemyControl>().SetBloodEnemy(100, StatePlayer.JumpKick, Vector3.zero);
		}
	}
}
