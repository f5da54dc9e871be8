/// <summary>
/// Serializable enum with two values, OnlyBackground as 1 and BackgroundAndForeground as 2.
/// </summary>
[System.Serializable]
public enum DofQualitySetting {
	OnlyBackground = 1,
	BackgroundAndForeground = 2,
}
