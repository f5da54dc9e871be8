/// <summary>
/// Serializable enum numbering Player, Mech and Spider from 0 to 2.
/// </summary>
[System.Serializable]
public enum FootType {
	Player = 0,
	Mech = 1,
	Spider = 2,
}
