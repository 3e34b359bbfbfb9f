/*
 * Turns a level's health result into 0 to 3 stars and keeps the best health per level in
 * PlayerPrefs under QUERY_LIFE plus the level number.
 */
using UnityEngine;


public class ScoreInformation {

	private readonly int[] STAR = {20,50,70};

	// query
	public static readonly string QUERY_LIFE = "LIFEL";
	public static readonly string QUERY_COIN = "COINL";

	
	public int GetStar(int life)
	{
		
		int star = 0;

		// Thresholds are scanned from the highest: 55 passes 50 and gives 2 stars, and below 20
		// gives 0.
		for (int i = STAR.Length -1 ; i >= 0  ; i--)
		{
			if(life >= STAR[i])
			{
				star = i + 1;
				break;
			}
		}

		return star;

	}

	public int GetNumberStar(int level)
	{
		int star = 0;
		int temp = GetLife(level);
		
		for (int i = STAR.Length -1 ; i >= 0  ; i--)
		{
			if(temp >= STAR[i])
			{
				star = i + 1;
				break;
			}
		}
		return star;
		
	}

	//blood
	public int GetLife(int level)
	{
		return PlayerPrefs.GetInt(QUERY_LIFE + level,0);
	}

	public void SetLife(int level, int life)
	{
		if(life > GetLife(level))
		{
			PlayerPrefs.SetInt(QUERY_LIFE+ level, life);
		}
	}
}
