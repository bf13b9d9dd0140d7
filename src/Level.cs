using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class Level{
	public int levelNum;										//Level number
	public bool isComleted;										//Is level completed
	public bool isOpened;										//Is level opened
	public int stars;											//number of stars [0-3]
	public int bestTime;										//best time of level completed
	public int bestScore;										//best socre in level
	public string sceneName;									//scene name of level
	public int aimCount;										//number of aim dots
	public float aimTime;										//seconds of flight the aim dots cover
	public int ballsHave;										//number of balls player have

	public List<StarCondition> starConditions = new List<StarCondition>();//STRUCT about stars conditions
	
	//Constructor
	//[num, sceneName, aimCount, aimTime, ballsHave, conditions[m,2]]
	public Level(int num, string name, int aim, float aimT, int balls, int[,] conditions){
		levelNum = num;
		sceneName = name;
		aimCount = aim;
		aimTime = aimT;
		ballsHave = balls;
		for(int i = 0; i < conditions.GetLength(0); i++){
			starConditions.Add(new StarCondition(conditions[i,0], conditions[i,1]));
		}
	}
}

[System.Serializable]
//star conditions
public class StarCondition{
	public int ballsNeed;										//score needed
	public int timeMin;											//time needed
	public StarCondition(int bn, int t){
		ballsNeed = bn;
		timeMin = t;
	}
}
