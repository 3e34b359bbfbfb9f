/*
 * Loads a level's enemy list from the Resources text asset named "Level" plus the index, such as
 * Level3, and parses it with LitJson into Enemy values.
 */
using Assets.Play.Scripts.ReadFile;
using UnityEngine;
using LitJson;
using System.Collections.Generic;

public class ReadJsonLevel {


	public static List<Enemy> Read(int levelIndex)
	{
		TextAsset txtAsset = Resources.Load("Level"+ levelIndex) as TextAsset;

		JsonData jsonData = JsonMapper.ToObject(txtAsset.text);

		return GetEnemys(jsonData["enemys"]);
		
	}

	private static List<Enemy> GetEnemys(JsonData jsondata)
	{
		List<Enemy> helpEnemy = new List<Enemy>();

		for(int i = 0 ; i < jsondata.Count ; i++)
		{
			JsonData helpJsondata = jsondata[i];

			// Each field goes through ToString then int.Parse; the list keeps the order of the
			// "enemys" array.
			int typeEnemy = int.Parse(helpJsondata["enemy"].ToString());
			int numberEnemy = int.Parse(helpJsondata["number"].ToString());
			int life = int.Parse(helpJsondata["life"].ToString());
			int intelligent = int.Parse(helpJsondata["intelligent"].ToString());

			helpEnemy.Add(new Enemy(typeEnemy,numberEnemy,life,intelligent));
		}

		return helpEnemy;
	}
}
