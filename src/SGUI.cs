using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// Draws text through GUI. "\c" and eight hex digits (RRGGBBAA) in a text is a colour code: the
/// text after it is drawn in that colour, without the code.
/// </summary>
public class SGUI
{
    private const string colourCode = @"\\c([0-9A-Fa-f]{8})";

    // Each text drawn, prepared once: its text without colour codes and its colour.
    private static Dictionary<string, string[]> preparedTexts;

    public static void Init()
    {
        preparedTexts = new Dictionary<string, string[]>();
    }

    /// <summary>
    /// Forgets the prepared texts, so none is kept from the scene loaded before.
    /// </summary>
    public static void InvalidateTextures()
    {
        if (preparedTexts != null)
        {
            preparedTexts.Clear();
        }
    }

    public static void Label(Rect position, string text, GUIStyle style)
    {
        Color previous = UseColour(ref text);
        GUI.Label(position, text, style);
        GUI.contentColor = previous;
    }

    public static bool Button(Rect position, string text, GUIStyle style)
    {
        Color previous = UseColour(ref text);
        bool clicked = GUI.Button(position, text, style);
        GUI.contentColor = previous;
        return clicked;
    }

    public static Rect Window(int id, Rect clientRect, GUI.WindowFunction func, string text, GUIStyle style)
    {
        Color previous = UseColour(ref text);
        Rect rect = GUI.Window(id, clientRect, func, text, style);
        GUI.contentColor = previous;
        return rect;
    }

    /// <summary>
    /// Takes the colour codes out of text and sets GUI.contentColor to the last one's colour;
    /// returns the colour to set back.
    /// </summary>
    static Color UseColour(ref string text)
    {
        string[] prepared;
        if (!preparedTexts.TryGetValue(text, out prepared))
        {
            Match code = Regex.Match(text, colourCode, RegexOptions.RightToLeft);
            prepared = new string[] { Regex.Replace(text, colourCode, string.Empty), code.Groups[1].Value };
            preparedTexts[text] = prepared;
        }
        text = prepared[0];
        Color previous = GUI.contentColor;
        if (prepared[1] != string.Empty)
        {
            uint rgba = uint.Parse(prepared[1], NumberStyles.HexNumber);
            GUI.contentColor = new Color((rgba >> 24) / 255f, ((rgba >> 16) & 255) / 255f, ((rgba >> 8) & 255) / 255f, (rgba & 255) / 255f);
        }
        return previous;
    }
}
