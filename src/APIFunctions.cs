using UnityEngine;

/// <summary>
/// The player's account: the credits, kept in PlayerPrefs.
/// </summary>
public class APIFunctions : MonoBehaviour
{
    public static APIFunctions SP;

    void Awake()
    {
        SP = this;
    }

    public int GetCredits()
    {
        return PlayerPrefs.GetInt("credits", 0);
    }

    /// <summary>
    /// Pays amount credits; the caller checks first that there are enough.
    /// </summary>
    public void SpendCredits(int amount)
    {
        PlayerPrefs.SetInt("credits", GetCredits() - amount);
    }
}
