using UnityEngine;

/// <summary>
/// The build's settings asset (Resources/BuildSettings): the standard build or the Amazon one.
/// </summary>
public class BuildSettings : ScriptableObject
{
    public bool amazonBuild = false;

    public bool IsAmazon()
    {
        return amazonBuild;
    }
}
