/*
 * Keeps numbered custom buttons in one shared static dictionary, which Initialize fills from a
 * CustomRemote registry subkey after first seeding three defaults if that subkey is missing. The
 * click handlers check the name typed in a text box, then let the user pick a program file or a
 * key combination. They replace the dictionary entry, persist it through SaveHotkey and gray the
 * button that matches the new type. Pressed carries out a stored entry by id, and GetSettings
 * turns the named entries into one delimited string. Every other method reads Hotkeys, so
 * Initialize has to run first for saved buttons to be known.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;
using System.Windows.Forms;
using TeldaVikClient.Utilities;

namespace TeldaVik
{
    class HotkeyHandler
    {
        /// <summary>
        /// Keys are the numeric subkey names read from the registry, so ids need not be contiguous,
        /// and assigning an existing id replaces its entry.
        /// </summary>
        public static Dictionary<int, Hotkey> Hotkeys = new Dictionary<int, Hotkey>();
        public static void Initialize(RegistryKey regKey)
        {
            // Defaults are written only when no CustomRemote subkey exists (name compared ignoring
            // case), so an existing configuration is not overwritten at startup.
            if (!regKey.GetSubKeyNames().Contains("CustomRemote", StringComparer.OrdinalIgnoreCase))
            {
                using (RegistryKey key = regKey.CreateSubKey("CustomRemote"))
                {
                    using (RegistryKey cur = key.CreateSubKey("0"))
                    {
                        cur.SetValue("Name", "Notepad", RegistryValueKind.String);
                        cur.SetValue("Type", "Program", RegistryValueKind.String);
                        // ExpandString lets the %SystemRoot% reference be expanded when GetValue
                        // reads it back.
                        cur.SetValue("Value", "%SystemRoot%\\System32\\notepad.exe", RegistryValueKind.ExpandString);
                    }
                    using (RegistryKey cur = key.CreateSubKey("1"))
                    {
                        cur.SetValue("Name", "Refresh", RegistryValueKind.String);
                        cur.SetValue("Type", "Key", RegistryValueKind.String);
                        cur.SetValue("Value", "^r", RegistryValueKind.ExpandString);
                    }
                    using (RegistryKey cur = key.CreateSubKey("2"))
                    {
                        cur.SetValue("Name", "Calculator", RegistryValueKind.String);
                        cur.SetValue("Type", "Program", RegistryValueKind.String);
                        cur.SetValue("Value", "%SystemRoot%\\System32\\calc.exe", RegistryValueKind.ExpandString);
                    }
                }
            }
            // Opened read-only, and Hotkeys is not cleared first, so calling this again adds to or
            // overwrites entries but never removes stale ones.
            using (RegistryKey key = regKey.OpenSubKey("CustomRemote"))
            {
                foreach (string subKey in key.GetSubKeyNames())
                {
                    try
                    {
                        // A non-numeric subkey name throws here, and the catch logs it and skips
                        // only that subkey, so one bad entry does not stop the others loading.
                        int id = int.Parse(subKey);
                        using (RegistryKey cur = key.OpenSubKey(subKey))
                        {
                            // A missing Type defaults to "Key", and any Type other than "Key"
                            // (ignoring case), such as "program" or "Macro", becomes Program. A
                            // missing Name or Value reads as "".
                            Hotkeys[id] = new Hotkey(cur.GetValue("Name", "").ToString(), cur.GetValue("Type", "Key").ToString().Equals("Key", StringComparison.OrdinalIgnoreCase) ? HotkeyType.Key : HotkeyType.Program, cur.GetValue("Value", "").ToString());
                        }
                    }
                    catch (Exception ex)
                    {
                        LogHandler.WriteLine("Failed while reading hotkey configuration: " + ex.ToString());
                    }
                }
            }
        }
        /// <summary>
        /// For an unknown id the controls are left as they are; otherwise only the button matching
        /// the stored type is grayed.
        /// </summary>
        static public void InitializeHotkey(int id, TextBox tbHotkey, Button btHotkey, Button btProgramHotkey)
        {
            if (Hotkeys.ContainsKey(id))
            {
                tbHotkey.Text = Hotkeys[id].Name;
                if (Hotkeys[id].Type == HotkeyType.Key)
                {
                    btHotkey.BackColor = System.Drawing.Color.Gray;
                }
                else if (Hotkeys[id].Type == HotkeyType.Program)
                {
                    btProgramHotkey.BackColor = System.Drawing.Color.Gray;
                }
            }
        }
        /// <summary>
        /// Names that are blank or contain either delimiter are rejected before any dialog opens,
        /// because GetSettings joins ids and names with DELIMITER2 and a name holding it would
        /// split the result wrongly.
        /// </summary>
        static public void ProgramHotkeyClicked(int id, TextBox tbHotkey, Button btHotkey, Button btProgramHotkey)
        {
            if (string.IsNullOrWhiteSpace(tbHotkey.Text))
            {
                MessageBox.Show("Name cannot be empty.", "PC Remote Server", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (tbHotkey.Text.Contains(NetworkHandlerCommon.DELIMITER))
            {
                MessageBox.Show("Disallowed character '" + NetworkHandlerCommon.DELIMITER + "' in name. Use a different name.", "PC Remote Server", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (tbHotkey.Text.Contains(NetworkHandlerCommon.DELIMITER2))
            {
                MessageBox.Show("Disallowed character '" + NetworkHandlerCommon.DELIMITER2 + "' in name. Use a different name.", "PC Remote Server", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.AddExtension = true;
            dialog.Multiselect = false;
            dialog.CheckFileExists = true;
            // Reopens the dialog at the current target only when the existing button is a
            // program.
            if (Hotkeys.ContainsKey(id) && Hotkeys[id].Type == HotkeyType.Program)
            {
                // CommandHandler splits the stored path into its folder and file name so the
                // dialog opens on the current target.
                dialog.InitialDirectory = CommandHandler.GetParentDirectory(Hotkeys[id].Value);
                dialog.FileName = CommandHandler.ExtractFileOrDirectoryName(Hotkeys[id].Value);
            }
            else
            {
                // For a new button or a Key button, the dialog starts in the folder named by the
                // PROGRAMFILES environment variable.
                dialog.InitialDirectory = Environment.GetEnvironmentVariable("PROGRAMFILES");
            }
            // Cancelling the dialog leaves the dictionary, registry and button colours untouched.
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // The entry is replaced before saving, so if SaveHotkey throws, memory holds
                    // the new entry while the registry keeps the old one, and the colours stay as
                    // they were.
                    Hotkeys[id] = new Hotkey(tbHotkey.Text, HotkeyType.Program, dialog.FileName);
                    SaveHotkey(id);
                    // Exactly one of the two type buttons ends up gray, marking the current type.
                    btProgramHotkey.BackColor = System.Drawing.Color.Gray;
                    btHotkey.BackColor = System.Drawing.Color.Transparent;
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Error: Could not set Hotkey: " + ex.Message, "PC Remote Server", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
        static public void HotkeyClicked(int id, TextBox tbHotkey, Button btHotkey, Button btProgramHotkey)
        {
            if (string.IsNullOrWhiteSpace(tbHotkey.Text))
            {
                MessageBox.Show("Name cannot be empty.", "PC Remote Server", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (tbHotkey.Text.Contains(NetworkHandlerCommon.DELIMITER))
            {
                MessageBox.Show("Disallowed character '" + NetworkHandlerCommon.DELIMITER + "' in name. Use a different name.", "PC Remote Server", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (tbHotkey.Text.Contains(NetworkHandlerCommon.DELIMITER2))
            {
                MessageBox.Show("Disallowed character '" + NetworkHandlerCommon.DELIMITER2 + "' in name. Use a different name.", "PC Remote Server", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            KeysCombinationForm keysForm;
            // Only an existing Key entry seeds the form with its combination; a Program entry or
            // an unknown id starts with an empty one.
            if (Hotkeys.Keys.Contains(id) && Hotkeys[id].Type == HotkeyType.Key)
            {
                keysForm = new KeysCombinationForm(Hotkeys[id].Value);
            }
            else
            {
                keysForm = new KeysCombinationForm("");
            }
            keysForm.ShowDialog();
            // An empty result from the form leaves the existing entry and colours unchanged.
            if (!string.IsNullOrEmpty(keysForm.Value))
            {
                try
                {
                    Hotkeys[id] = new Hotkey(tbHotkey.Text, HotkeyType.Key, keysForm.Value);
                    SaveHotkey(id);
                    btProgramHotkey.BackColor = System.Drawing.Color.Transparent;
                    btHotkey.BackColor = System.Drawing.Color.Gray;
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Error: Could not set Hotkey: " + ex.Message, "PC Remote Server", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            // The form is disposed whether or not a value was saved.
            keysForm.Dispose();
        }
        /// <summary>
        /// Deletion only blanks the name; the entry stays in the dictionary and registry and is
        /// hidden from GetSettings. An id that was never set is left alone.
        /// </summary>
        static public void DeleteHotkey(int id)
        {
            if (!Hotkeys.ContainsKey(id))
            {
                return;
            }
            Hotkeys[id].Name = "";
            SaveHotkey(id);
        }
        static private void SaveHotkey(int id)
        {
            // This writes to a fixed HKEY_CURRENT_USER path, not to the key passed to Initialize.
            // It is opened writable so CreateSubKey can create or reuse the id's subkey. If the
            // path is missing, OpenSubKey returns null and the next call throws, which the click
            // handlers report in a message box.
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey("SOFTWARE\\PC Remote\\PC Remote\\CustomRemote", true))
            {
                using (RegistryKey cur = key.CreateSubKey(id.ToString()))
                {
                    cur.SetValue("Name", Hotkeys[id].Name, RegistryValueKind.String);
                    if (Hotkeys[id].Type == HotkeyType.Key)
                    {
                        cur.SetValue("Type", "Key", RegistryValueKind.String);
                    }
                    else
                    {
                        cur.SetValue("Type", "Program", RegistryValueKind.String);
                    }
                    // Value is stored as ExpandString even for key combinations, the same way
                    // Initialize seeds its defaults.
                    cur.SetValue("Value", Hotkeys[id].Value, RegistryValueKind.ExpandString);
                }
            }
        }
        /// <summary>
        /// Runs the configured action for an id; unknown ids are only logged. Program entries are
        /// opened through CommandHandler.OpenFile with an empty second argument.
        /// </summary>
        static public void Pressed(int id)
        {
            if (Hotkeys.ContainsKey(id))
            {
                if (Hotkeys[id].Type == HotkeyType.Program)
                {
                    CommandHandler.OpenFile(Hotkeys[id].Value, "");
                }
                else if (Hotkeys[id].Type == HotkeyType.Key)
                {
                    string keys = Hotkeys[id].Value;
                    // Every {SPACE} token becomes a literal space before the keys are sent, so
                    // "a{SPACE}b" is passed on as "a b".
                    if (keys.Contains("{SPACE}"))
                    {
                        keys = keys.Replace("{SPACE}", " ");
                    }
                    KeyboardHandler.KeyPressed(keys);
                }
            }
            else
            {
                LogHandler.WriteLine("Hotkey not configured");
            }
        }
        /// <summary>
        /// Produces alternating id and name fields separated by DELIMITER2, following the
        /// dictionary's enumeration order and skipping blank names left by DeleteHotkey. For
        /// example, with DELIMITER2 shown as D, the entries 0 "Notepad", 1 "" and 2 "Calculator"
        /// give "0DNotepadD2DCalculator".
        /// </summary>
        static public string GetSettings()
        {
            string hotkeys = "";
            try
            {
                foreach (int id in Hotkeys.Keys)
                {
                    if (!string.IsNullOrWhiteSpace(Hotkeys[id].Name))
                    {
                        // The separator goes before every entry except the first, so the string
                        // has no leading or trailing delimiter.
                        if (!string.IsNullOrEmpty(hotkeys))
                        {
                            hotkeys += NetworkHandlerCommon.DELIMITER2;
                        }
                        hotkeys += string.Format("{0}{1}{2}", id, NetworkHandlerCommon.DELIMITER2, Hotkeys[id].Name);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHandler.WriteLine("Unexpected error occured: " + ex);
                // Any failure returns an empty string rather than a partial list.
                hotkeys = "";
            }
            return hotkeys;
        }
    }
}
