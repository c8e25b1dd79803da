/// <summary>
/// How a Fade moves over its time: In starts slowly.
/// </summary>
public enum EaseType { In }
