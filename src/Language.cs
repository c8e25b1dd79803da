using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

/// <summary>
/// The game's texts in one language, read from the JSON file Resources/Language/(code).
/// </summary>
public class Language
{
    public static bool isInitialized = false;
    private static Dictionary<string, string> texts = new Dictionary<string, string>();

    /// <summary>
    /// Loads the language as a coroutine of owner; isInitialized is set once the texts are read.
    /// </summary>
    public static void Init(string code, MonoBehaviour owner)
    {
        owner.StartCoroutine(Load(code));
    }

    static IEnumerator Load(string code)
    {
        TextAsset file = (TextAsset)Resources.Load("Language/" + code, typeof(TextAsset));
        yield return null;
        texts = JsonMapper.ToObject<Dictionary<string, string>>(file.text);
        isInitialized = true;
    }

    /// <summary>
    /// The text for key; a key that the language lacks is shown as itself.
    /// </summary>
    public static string Get(string key)
    {
        string text;
        return texts.TryGetValue(key, out text) ? text : key;
    }
}
