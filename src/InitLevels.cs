/*
 * Builds the fixed set of ten levels and appends them in level order to the given player data,
 * which is then returned. Each Level takes a number, scene name, aim dot count, aim seconds, balls
 * on hand and a three-row star table, and LevelLogic reads these rows to time and score a play.
 */
using UnityEngine;

public static class InitLevels{
	/// <summary>
	/// Each star row is {balls to score, seconds}; row 0's seconds set the countdown and row 0's
	/// balls the minimum score. For level 2, three stars need 5 scored using at most 35 of the 40
	/// seconds, while one star needs 3 scored within 40.
	/// </summary>
	public static PlayerData Init(PlayerData playerData){
		//Level  1
		Level l1 = new Level(1, 
		                     "location1", 
		                     20, 
		                     .8f, 
		                     3, 
		                     new int[3,2]{
			{1, 30},
			{2, 30},
			{3, 30}		
		});
		// Other levels stay closed until Win opens the following index, and StartLevel refuses
		// closed ones.
		l1.isOpened = true;//first level is opened
		//Level 2
		Level l2 = new Level(2,
		                     "location1",
		                     20, 
		                     .8f, 
		                     5, 
		                     new int[3,2]{
			{3, 40},
			{4, 40},
			{5, 35}		
		});
		//Level 3
		Level l3 = new Level(3,
		                     "location1",
		                     20, 
		                     .8f,
		                     10, 
		                     new int[3,2]{
			{7, 90},
			{9, 75},
			{10, 60}		
		});
		//Level 4
		Level l4 = new Level(4,
		                     "location2",
		                     17, 
		                     .7f, 
		                     15,
		                     new int[3,2]{
			{10, 100},
			{13, 100},
			{14, 100}		
		});
		//Level 5
		Level l5 = new Level(5,
		                     "location2",
		                     13, 
		                     .4f, 
		                     5,
		                     new int[3,2]{
			{4, 35},
			{5, 30},
			{5, 25}		
		});
		//Level 6
		Level l6 = new Level(6,
		                     "location2",
		                     15, 
		                     .6f, 
		                     15,
		                     new int[3,2]{
			{12, 90},
			{13, 80},
			{14, 70}		
		});
		//Level 7
		Level l7 = new Level(7,
		                     "location2",
		                     13, 
		                     .4f, 
		                     10,
		                     new int[3,2]{
			{9, 70},
			{10, 60},
			{10, 45}		
		});
		//Level 8
		Level l8 = new Level(8,
		                     "location2",
		                     12, 
		                     .35f, 
		                     15,
		                     new int[3,2]{
			{13, 80},
			{14, 75},
			{15, 70}		
		});
		//Level 9
		Level l9 = new Level(9,
		                     "location2",
		                     12, 
		                     .3f, 
		                     20,
		                     new int[3,2]{
			{17, 100},
			{19, 80},
			{20, 80}		
		});
		//Level 10
		Level l10 = new Level(10,
		                     "location2",
		                     12, 
		                     .3f, 
		                     15,
		                     new int[3,2]{
			{15, 60},
			{15, 55},
			{15, 50}		
		});
		// Adding order sets the list index, so level n sits at index n-1, where curLevel points; a
		// second call would append duplicates.
		playerData.levels.Add(l1);
		playerData.levels.Add(l2);
		playerData.levels.Add(l3); 
		playerData.levels.Add(l4); 
		playerData.levels.Add(l5); 
		playerData.levels.Add(l6); 
		playerData.levels.Add(l7); 
		playerData.levels.Add(l8); 
		playerData.levels.Add(l9); 
		playerData.levels.Add(l10); 
		return playerData;
	}
}
