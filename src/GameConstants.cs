/*
 * Holds per-level tables indexed by level number, each with a zero entry at index 0, plus static
 * accessors for the enemy table. The enemy and airstrike arrays both have 31 entries.
 */
using UnityEngine;

public class GameConstants : MonoBehaviour {

	static int[] GAME_LEVEL_ENEMIES = { 0   
											,9  
											,12 
											,12 
											,15 
											,18 
											,21 
											,24 
											,27 
											,30 
											,36 
											,12 
											,12 
											,15 
											,15 
											,18 
											,18 
											,21 
											,27 
											,30 
											,30 
											,21 
											,27 
											,33 
											,42 
											,48 
											,60 
											,72 
											,87 
											,90 
											,99};
	
	public static int [] GAME_LEVEL_AIRSTRIKE = {0,1,1,1,1,1,1,1,1,1,1,
													1,1,2,2,2,2,2,2,2,2,
													2,2,2,2,3,3,3,3,3,3};
	
									
	/// <summary>
	/// Index must be 0 to 30; any other value throws IndexOutOfRangeException.
	/// </summary>
	public static int GetGameLevelEnemies(int index)
	{
		return GAME_LEVEL_ENEMIES[index];
	}
	/// <summary>
	/// Counts the zero entry at index 0 too, so it returns 31.
	/// </summary>
	public static int GetTotalGameLevels()
	{
		return(GAME_LEVEL_ENEMIES.Length);
	}
}
