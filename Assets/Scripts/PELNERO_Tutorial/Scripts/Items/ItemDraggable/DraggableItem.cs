/// <summary>
/// Serializable enum with two hint kinds: Take and Use.
/// </summary>
[System.Serializable]
public enum HintType { Take, Use}
