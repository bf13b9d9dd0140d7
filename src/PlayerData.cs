using System.Collections.Generic;

/// <summary>
/// Whole saved progress; tests read it back from playerData59.dat.
/// </summary>
[System.Serializable]
public class PlayerData{
	public List<Level> levels = new List<Level>();				//levels in order, filled by InitLevels
	public string lang;											//chosen language name
}
