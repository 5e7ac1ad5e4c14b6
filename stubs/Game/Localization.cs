// Stand-in for the game's Localization ($token table) and MessageHud (records the messages it shows).
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// Replaces each $token that the AddWord table holds and leaves unknown tokens unchanged.
/// </summary>
public class Localization
{
    static Localization s_instance;
    public Dictionary<string, string> m_translations = new Dictionary<string, string>();

    public static Localization instance => s_instance ??= new Localization();

    public void AddWord(string key, string text) => m_translations[key] = text;

    public string Localize(string text)
    {
        return text == null ? null : Regex.Replace(text, @"\$([A-Za-z0-9_]+)", m => m_translations.TryGetValue(m.Groups[1].Value, out string word) ? word : m.Value);
    }
}

public class MessageHud : MonoBehaviour
{
    public enum MessageType
    {
        TopLeft = 1,
        Center = 2
    }

    public static MessageHud instance;
    public List<string> m_messages = new List<string>();

    public virtual void Awake() => instance = this;

    public virtual void OnDestroy()
    {
        if (instance == this) instance = null;
    }

    public void ShowMessage(MessageType type, string text, int amount = 0, Sprite icon = null)
    {
        text = Localization.instance.Localize(text);
        m_messages.Add(amount > 0 ? text + " x" + amount : text);
    }
}
