using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace TeldaVik
{
    /// <summary>
    /// Types keys through user32's SendInput: SendKeys text as the custom remote stores it, and the
    /// phone's key strokes as virtual-key codes with modifiers.
    /// </summary>
    class KeyboardHandler
    {
        #region external functions
        [StructLayout(LayoutKind.Sequential)]
        private struct KEYBDINPUT
        {
            public ushort wVk;
            public ushort wScan;
            public uint dwFlags;
            public uint time;
            public IntPtr dwExtraInfo;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct INPUT
        {
            public uint type;
            public KEYBDINPUT ki;
            // INPUT is a union whose largest member, MOUSEINPUT, is 8 bytes longer than KEYBDINPUT.
            private uint padding1;
            private uint padding2;
        }

        [DllImport("user32.dll", SetLastError = true)]
        private static extern uint SendInput(uint nInputs, INPUT[] pInputs, int cbSize);
        #endregion

        private const uint INPUT_KEYBOARD = 1;
        private const uint KEYEVENTF_KEYUP = 0x0002;
        private const uint KEYEVENTF_UNICODE = 0x0004;

        public const ushort MODIFIER_ALT = 1;
        public const ushort MODIFIER_CTRL = 2;
        public const ushort MODIFIER_SHIFT = 4;
        public const ushort MODIFIER_WIN = 8;

        private const ushort VK_SHIFT = 0x10;
        private const ushort VK_CONTROL = 0x11;
        private const ushort VK_MENU = 0x12;
        private const ushort VK_LWIN = 0x5B;

        /// <summary>Modifier bits in the order they are pressed.</summary>
        private static readonly ushort[,] Modifiers = { { MODIFIER_CTRL, VK_CONTROL }, { MODIFIER_ALT, VK_MENU }, { MODIFIER_SHIFT, VK_SHIFT }, { MODIFIER_WIN, VK_LWIN } };

        /// <summary>The key names of SendKeys syntax, as in {ENTER}.</summary>
        private static readonly Dictionary<string, ushort> NamedKeys = new Dictionary<string, ushort>(StringComparer.OrdinalIgnoreCase)
        {
            { "BACKSPACE", 0x08 }, { "BS", 0x08 }, { "BKSP", 0x08 }, { "BREAK", 0x03 }, { "CAPSLOCK", 0x14 },
            { "DELETE", 0x2E }, { "DEL", 0x2E }, { "DOWN", 0x28 }, { "END", 0x23 }, { "ENTER", 0x0D },
            { "ESC", 0x1B }, { "HELP", 0x2F }, { "HOME", 0x24 }, { "INSERT", 0x2D }, { "INS", 0x2D },
            { "LEFT", 0x25 }, { "NUMLOCK", 0x90 }, { "PGDN", 0x22 }, { "PGUP", 0x21 }, { "PRTSC", 0x2C },
            { "RIGHT", 0x27 }, { "SCROLLLOCK", 0x91 }, { "TAB", 0x09 }, { "UP", 0x26 }, { "ADD", 0x6B },
            { "SUBTRACT", 0x6D }, { "MULTIPLY", 0x6A }, { "DIVIDE", 0x6F },
        };

        private static INPUT Key(ushort virtualKey, bool up)
        {
            return new INPUT { type = INPUT_KEYBOARD, ki = new KEYBDINPUT { wVk = virtualKey, dwFlags = up ? KEYEVENTF_KEYUP : 0 } };
        }

        private static INPUT Unicode(char character, bool up)
        {
            return new INPUT { type = INPUT_KEYBOARD, ki = new KEYBDINPUT { wScan = character, dwFlags = KEYEVENTF_UNICODE | (up ? KEYEVENTF_KEYUP : 0) } };
        }

        private static void Send(List<INPUT> inputs)
        {
            if (inputs.Count > 0)
            {
                SendInput((uint)inputs.Count, inputs.ToArray(), Marshal.SizeOf(typeof(INPUT)));
            }
        }

        private static void AddModifiers(List<INPUT> inputs, ushort modifiers, bool up)
        {
            for (int i = 0; i < Modifiers.GetLength(0); i++)
            {
                int index = up ? Modifiers.GetLength(0) - 1 - i : i;
                if ((modifiers & Modifiers[index, 0]) != 0)
                {
                    inputs.Add(Key(Modifiers[index, 1], up));
                }
            }
        }

        private static void AddKeys(List<INPUT> inputs, bool up, params ushort[] keyCodes)
        {
            for (int i = 0; i < keyCodes.Length; i++)
            {
                ushort keyCode = keyCodes[up ? keyCodes.Length - 1 - i : i];
                if (keyCode != 0)
                {
                    inputs.Add(Key(keyCode, up));
                }
            }
        }

        /// <summary>
        /// Plays modifiers down, keys down, keys up and modifiers up as one unit, so that no other
        /// input breaks the combination.
        /// </summary>
        public static void KeyStrokes(ushort modifiers, ushort keyCode1, ushort keyCode2, ushort keyCode3)
        {
            List<INPUT> inputs = new List<INPUT>();
            AddModifiers(inputs, modifiers, false);
            AddKeys(inputs, false, keyCode1, keyCode2, keyCode3);
            AddKeys(inputs, true, keyCode1, keyCode2, keyCode3);
            AddModifiers(inputs, modifiers, true);
            Send(inputs);
        }

        /// <summary>Presses the modifiers and then the keys, without releasing them.</summary>
        public static void KeyDown(ushort modifiers, ushort keyCode1, ushort keyCode2, ushort keyCode3)
        {
            List<INPUT> inputs = new List<INPUT>();
            AddModifiers(inputs, modifiers, false);
            AddKeys(inputs, false, keyCode1, keyCode2, keyCode3);
            Send(inputs);
        }

        /// <summary>Releases the keys and then the modifiers.</summary>
        public static void KeyUp(ushort modifiers, ushort keyCode1, ushort keyCode2, ushort keyCode3)
        {
            List<INPUT> inputs = new List<INPUT>();
            AddKeys(inputs, true, keyCode1, keyCode2, keyCode3);
            AddModifiers(inputs, modifiers, true);
            Send(inputs);
        }

        /// <summary>
        /// Types keys written in SendKeys syntax: + is SHIFT, ^ CTRL, % ALT, ~ ENTER; a modifier
        /// holds for the next key or the next (group); {NAME} is a named key or a literal
        /// character, {NAME n} repeats it n times.
        /// </summary>
        public static void KeyPressed(string keys)
        {
            List<INPUT> inputs = new List<INPUT>();
            ushort modifiers = 0;
            Stack<ushort> groups = new Stack<ushort>();

            for (int i = 0; i < keys.Length; i++)
            {
                char c = keys[i];
                switch (c)
                {
                    case '+':
                        modifiers |= MODIFIER_SHIFT;
                        continue;
                    case '^':
                        modifiers |= MODIFIER_CTRL;
                        continue;
                    case '%':
                        modifiers |= MODIFIER_ALT;
                        continue;
                    case '(':
                        AddModifiers(inputs, modifiers, false);
                        groups.Push(modifiers);
                        modifiers = 0;
                        continue;
                    case ')':
                        if (groups.Count > 0)
                        {
                            AddModifiers(inputs, groups.Pop(), true);
                        }
                        continue;
                    case '~':
                        AddStroke(inputs, modifiers, 0x0D, '\0', 1);
                        break;
                    case '{':
                        int end = keys.IndexOf('}', i + 2);
                        if (end < 0)
                        {
                            throw new ArgumentException("Unclosed { in keys: " + keys);
                        }
                        string name = keys.Substring(i + 1, end - i - 1);
                        int repeat = 1;
                        int space = name.LastIndexOf(' ');
                        if (space > 0 && int.TryParse(name.Substring(space + 1), out repeat))
                        {
                            name = name.Substring(0, space);
                        }
                        else
                        {
                            repeat = 1;
                        }
                        ushort named;
                        if (NamedKeys.TryGetValue(name, out named))
                        {
                            AddStroke(inputs, modifiers, named, '\0', repeat);
                        }
                        else if (name.Length > 1 && (name[0] == 'F' || name[0] == 'f') && int.TryParse(name.Substring(1), out int function) && function >= 1 && function <= 16)
                        {
                            AddStroke(inputs, modifiers, (ushort)(0x6F + function), '\0', repeat);
                        }
                        else if (name.Length == 1)
                        {
                            AddCharacter(inputs, modifiers, name[0], repeat);
                        }
                        else
                        {
                            throw new ArgumentException("Unknown key {" + name + "} in keys: " + keys);
                        }
                        i = end;
                        break;
                    default:
                        AddCharacter(inputs, modifiers, c, 1);
                        break;
                }
                modifiers = 0;
            }
            Send(inputs);
        }

        /// <summary>
        /// Letters and digits go as their virtual keys, so that modifiers combine with them; an
        /// upper-case letter adds SHIFT. Any other character is typed as itself.
        /// </summary>
        private static void AddCharacter(List<INPUT> inputs, ushort modifiers, char c, int repeat)
        {
            if (c < 0x80 && char.IsLetterOrDigit(c))
            {
                if (char.IsUpper(c))
                {
                    modifiers |= MODIFIER_SHIFT;
                }
                AddStroke(inputs, modifiers, char.ToUpperInvariant(c), '\0', repeat);
            }
            else if (c == ' ')
            {
                AddStroke(inputs, modifiers, 0x20, '\0', repeat);
            }
            else
            {
                AddStroke(inputs, modifiers, 0, c, repeat);
            }
        }

        private static void AddStroke(List<INPUT> inputs, ushort modifiers, ushort virtualKey, char character, int repeat)
        {
            AddModifiers(inputs, modifiers, false);
            for (int n = 0; n < repeat; n++)
            {
                inputs.Add(virtualKey != 0 ? Key(virtualKey, false) : Unicode(character, false));
                inputs.Add(virtualKey != 0 ? Key(virtualKey, true) : Unicode(character, true));
            }
            AddModifiers(inputs, modifiers, true);
        }
    }
}
