using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

/// <summary>
/// Loads the cars listed in Resources/Cars (each a name and a price), one a frame.
/// </summary>
public class AssetBundleLoader
{
    public static List<JsonData> cars = new List<JsonData>();
    public static bool currentlyLoading = false;
    public static int downloadProgress = 0; // percent

    public static int carCount
    {
        get { return cars.Count; }
    }

    public static IEnumerator LoadCars(MonoBehaviour owner)
    {
        // The menu scene is loaded again after each game; the cars stay loaded from the first time.
        if (currentlyLoading || carCount > 0)
        {
            yield break;
        }
        currentlyLoading = true;
        JsonData list = JsonMapper.ToObject(((TextAsset)Resources.Load("Cars", typeof(TextAsset))).text);
        for (int car = 0; car < list.Count; car++)
        {
            downloadProgress = car * 100 / list.Count;
            yield return null;
            cars.Add(list[car]);
        }
        downloadProgress = 100;
        currentlyLoading = false;
    }
}
