/*
 * Lazily created, lock-guarded single instance that reads and writes the two volume settings kept
 * in PlayerPrefs.
 */
using UnityEngine;

public class ManagerMusic
{
	private ManagerMusic ()
	{
	}

	private static ManagerMusic managerMusic = null;
	private static object Lock = new object();

	public static ManagerMusic GetInstance ()
	{
		lock (Lock) {
			if (managerMusic == null) {
				managerMusic = new ManagerMusic ();
			}

			return managerMusic;
		}
	}

	public float GetMusicNormal(){
		// Both volumes read as 1.0 until a value is saved; the setters never call
		// PlayerPrefs.Save.
		return PlayerPrefs.GetFloat ("MusicNormal",1.0f);
	}

	public float GetMusicBG(){
		return PlayerPrefs.GetFloat ("MusicBG",1.0f);
	}
		
	public void SetMusicNormal(float value){
		PlayerPrefs.SetFloat ("MusicNormal",value);
	}

	public void SetMusicBG(float value){
		PlayerPrefs.SetFloat ("MusicBG",value);
	}
}
