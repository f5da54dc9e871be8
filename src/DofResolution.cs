/// <summary>
/// Serializable enum mapping High, Medium and Low to 2, 3 and 4.
/// </summary>
[System.Serializable]
public enum DofResolution {
	High = 2,
	Medium = 3,
	Low = 4,
}
