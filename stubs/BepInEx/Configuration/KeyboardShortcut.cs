// Stand-in for BepInEx.Configuration.KeyboardShortcut: main key plus modifiers read from UnityEngine.Input.
using System;
using System.Collections.Generic;
using System.Linq;
using BepInEx.Logging;
using UnityEngine;

namespace BepInEx.Configuration
{
    public struct KeyboardShortcut : IEquatable<KeyboardShortcut>
    {
        public static readonly KeyboardShortcut Empty = new KeyboardShortcut();

        private static readonly KeyCode[] ModifierKeys =
        {
            KeyCode.LeftShift, KeyCode.RightShift, KeyCode.LeftControl, KeyCode.RightControl,
            KeyCode.LeftAlt, KeyCode.RightAlt, KeyCode.AltGr, KeyCode.LeftCommand, KeyCode.RightCommand,
            KeyCode.LeftWindows, KeyCode.RightWindows
        };

        private readonly KeyCode[] allKeys;

        public KeyboardShortcut(KeyCode mainKey, params KeyCode[] modifiers)
        {
            if (mainKey == KeyCode.None && modifiers.Any())
            {
                throw new ArgumentException("Can't set mainKey to KeyCode.None if there are any modifiers");
            }
            allKeys = new[] { mainKey }.Concat(modifiers.Distinct().Where(k => k != mainKey).OrderBy(k => (int)k)).ToArray();
        }

        public KeyCode MainKey => allKeys != null && allKeys.Length > 0 ? allKeys[0] : KeyCode.None;
        public IEnumerable<KeyCode> Modifiers => allKeys?.Skip(1) ?? Enumerable.Empty<KeyCode>();

        public static KeyboardShortcut Deserialize(string text)
        {
            try
            {
                KeyCode[] keys = text.Split(new[] { ' ', '+', ',', ';', '|' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(k => (KeyCode)Enum.Parse(typeof(KeyCode), k)).ToArray();
                return keys.Length == 0 ? Empty : new KeyboardShortcut(keys[0], keys.Skip(1).ToArray());
            }
            catch (SystemException e)
            {
                Logger.Internal.LogError("Failed to read keybind from settings: " + e.Message);
                return Empty;
            }
        }

        public string Serialize()
        {
            return MainKey == KeyCode.None ? string.Empty : string.Join(" + ", allKeys.Select(k => k.ToString()));
        }

        /// <summary>
        /// Keys are read straight from UnityEngine.Input, whereas BepInEx reads them through its
        /// UnityInput.Current wrapper. BepInEx's IsPressed and IsUp checks do not exist in this
        /// stub.
        /// </summary>
        public bool IsDown()
        {
            return MainKey != KeyCode.None && Input.GetKeyDown(MainKey) && ModifiersHeld();
        }

        private bool ModifiersHeld()
        {
            KeyCode[] keys = allKeys;
            return keys.Skip(1).All(Input.GetKey) && ModifierKeys.All(k => keys.Contains(k) || !Input.GetKey(k));
        }

        public bool Equals(KeyboardShortcut other)
        {
            return MainKey == other.MainKey && Modifiers.SequenceEqual(other.Modifiers);
        }

        public override bool Equals(object obj) { return obj is KeyboardShortcut other && Equals(other); }

        public override int GetHashCode()
        {
            return allKeys == null ? 0 : allKeys.Aggregate(allKeys.Length, (h, k) => h * 31 + (int)k);
        }
    }
}
