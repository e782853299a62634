/*
 * A plain data holder for one custom button: its display name, whether it is a key or program
 * action, and the stored value.
 */
using System;

namespace TeldaVik
{
    class Hotkey
    {
        public string Name { get; set; }
        public HotkeyType Type { get; set; }
        public string Value { get; set; }
        public Hotkey(string name, HotkeyType type, string value)
        {
            this.Name = name;
            this.Type = type;
            this.Value = value;
        }
    }
}
