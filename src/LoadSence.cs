/*
 * Lazily created singleton whose coroutine loads a scene in the background and holds its
 * activation until at least the given time has passed.
 */
using UnityEngine;
using System.Collections;

public class LoadSence {
	private LoadSence() {}
	private static LoadSence loadSence = null;
	private static object Lock = new object();
	public static LoadSence GetInstance() {
		lock(Lock) {
			if (loadSence == null) {
				loadSence = new LoadSence();
			}
			return loadSence;
		}
	}

	public IEnumerator LoadSynSence(int sence, float timeLoad) {
		AsyncOperation async = Application.LoadLevelAsync(sence);
		// Without this the new scene would switch in as soon as loading finished.
		async.allowSceneActivation = false;
		float timeStart = Time.time;
		while(Time.time - timeStart < timeLoad)
			yield return new WaitForSeconds(0.05f);
		async.allowSceneActivation = true;
	}
}
