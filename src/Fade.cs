using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Fades GUITextures in and out; the scene holds one, reached through Fade.use.
/// </summary>
public class Fade : MonoBehaviour
{
    public static Fade use;

    void Awake()
    {
        use = this;
    }

    /// <summary>
    /// Moves the texture's alpha from 'from' to 'to' over 'seconds'; starts its own coroutine.
    /// </summary>
    public void Alpha(GUITexture texture, float from, float to, float seconds, EaseType ease)
    {
        StartCoroutine(AlphaOverTime(texture, from, to, seconds, ease));
    }

    IEnumerator AlphaOverTime(GUITexture texture, float from, float to, float seconds, EaseType ease)
    {
        for (float time = 0; ; time += Time.deltaTime)
        {
            float progress = Math.Min(time / seconds, 1);
            // EaseType.In starts slowly: the square of the part of the time passed.
            float eased = (ease == EaseType.In) ? progress * progress : progress;
            Color color = texture.color;
            color.a = from + (to - from) * eased;
            texture.color = color;
            if (progress >= 1)
            {
                yield break;
            }
            yield return null;
        }
    }
}
