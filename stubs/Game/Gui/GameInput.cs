// Stand-in for the game's input layer and open-window checks: ZInput buttons, PlayerController, GameCamera, Menu, Chat, Console, TextInput, Minimap.
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class ZInput
{
    /// <summary>
    /// Only these eight keyboard keys are mapped, with no gamepad or rebinding as in the game's
    /// ZInput; any other button name gives false.
    /// </summary>
    public static Dictionary<string, KeyCode> m_buttons = new Dictionary<string, KeyCode>
    {
        { "Inventory", KeyCode.Tab }, { "Menu", KeyCode.Escape }, { "Hide", KeyCode.R }, { "Run", KeyCode.LeftShift },
        { "Forward", KeyCode.W }, { "Backward", KeyCode.S }, { "Left", KeyCode.A }, { "Right", KeyCode.D },
    };

    public static bool GetButtonDown(string name) => m_buttons.TryGetValue(name, out KeyCode key) && Input.GetKeyDown(key);
    public static bool GetButton(string name) => m_buttons.TryGetValue(name, out KeyCode key) && Input.GetKey(key);
}

public class PlayerController : MonoBehaviour
{
    public Player m_character;
    public bool m_moving;

    public void Awake() => m_character = GetComponent<Player>();

    public void FixedUpdate()
    {
        if (!m_character || m_character != Player.m_localPlayer) return;
        Vector3 move = Vector3.zero;
        if (TakeInput(false))
        {
            if (ZInput.GetButton("Forward")) move += Vector3.forward;
            if (ZInput.GetButton("Backward")) move += Vector3.back;
            if (ZInput.GetButton("Left")) move += Vector3.left;
            if (ZInput.GetButton("Right")) move += Vector3.right;
        }
        if (move == Vector3.zero && !m_moving) return;
        m_moving = move != Vector3.zero;
        m_character.SetMoveDir(move.normalized);
        m_character.SetRun(m_moving && ZInput.GetButton("Run"));
    }

    public bool TakeInput(bool look = false) => !TextOrMenuOpen();

    public static bool TextOrMenuOpen() => (Chat.instance && Chat.instance.HasFocus()) || Menu.IsVisible() || Console.IsVisible() || TextInput.IsVisible();
}

public class GameCamera : MonoBehaviour
{
    public static GameCamera instance;
    public bool m_mouseCapture;

    public void Awake() => instance = this;

    public void LateUpdate() => UpdateMouseCapture();

    public void UpdateMouseCapture()
    {
        m_mouseCapture = Player.m_localPlayer && !PlayerController.TextOrMenuOpen() && !InventoryGui.IsVisible() && !Minimap.IsOpen();
        Cursor.lockState = m_mouseCapture ? CursorLockMode.Locked : CursorLockMode.None;
        Cursor.visible = !m_mouseCapture;
    }
}

public class Menu
{
    public static bool m_visible;
    public static bool IsVisible() => m_visible;
}

public class Console
{
    public static bool m_visible;
    public static bool IsVisible() => m_visible;
}

public class TextInput
{
    public static bool m_visible;
    public static bool IsVisible() => m_visible;
}

public class Minimap
{
    public static bool m_open;
    public static bool IsOpen() => m_open;
}

public class Chat : MonoBehaviour
{
    public static Chat instance;
    public TMP_InputField m_input;

    public void Awake() => instance = this;
    public bool HasFocus() => m_input && m_input.isFocused;
}
