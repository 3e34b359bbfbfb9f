using UnityEngine;



namespace Assets.Scripts.Select
{
	public class GamePreferences   {

		private readonly int LOCK = 0;
		private readonly int UN_LOCK = 1;


		private static GamePreferences gamePreferences;

		// only one intance GamePreferences
		private GamePreferences(){}

		public static string level = "Level";

		public static GamePreferences GetInstance()
		{
			if(gamePreferences == null)
			{
				gamePreferences = new GamePreferences();
			}
			return gamePreferences;
		}

		// GetMax level unlock
		public int GetLevelMax()
		{
			// Level i is unlocked when "LOCK" + i is 1. The result counts consecutive unlocked
			// levels from 1: LOCK1 and LOCK2 set with LOCK3 unset gives 2. It stops at the last
			// level, NUMB_LEVEL - 1, even after finishing that one sets one flag more.
			int valueLock = 0;
			int levelMax = SelectController.NUMB_LEVEL - 1;

			for(int i = 1 ; i < SelectController.NUMB_LEVEL +1 ; i++)
			{
				valueLock = PlayerPrefs.GetInt("LOCK" + i,LOCK);
				if(valueLock == LOCK )
				{
					levelMax = i - 1;
				

					break;
				}
			}

			return levelMax;
		}


		// unlock level game
		public void SetUnlockLevel(int levelSelect)
		{
			int levelMax = GetLevelMax();
			// Only finishing the highest unlocked level unlocks the next, so replaying earlier
			// levels changes nothing.
			if(levelSelect == levelMax)
			{
				PlayerPrefs.SetInt("LOCK" + (levelSelect+1),UN_LOCK);
			}
			
		}

	}
 
}
