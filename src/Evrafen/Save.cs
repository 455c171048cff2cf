/*
 * Stores and fetches settings under a subkey of the current user's registry hive. Save opens the
 * subkey for writing and creates it if absent; Restore opens it read-only and never creates it.
 * Each class keeps its open key in a shared static field, so its Value overloads only work between
 * Open and Close, and Write and Read wrap that open, act, close sequence for a single setting.
 * Save methods return 0 on success and -1 when the key cannot be opened. Restore falls back to the
 * caller's default when the key or the named value is missing.
 */
using System;
using Microsoft.Win32;

namespace Evrafen
{
    static class Save
    {
        static RegistryKey rk = null;

        public static short Open()
        {
            // Opens with write access, needed for the SetValue calls that follow.
            rk = Registry.CurrentUser.OpenSubKey("EVRAFEN_Gazelle", true);
            if (rk == null)
            {
                rk = Registry.CurrentUser.CreateSubKey("EVRAFEN_Gazelle");
                if (rk == null)
                {
                    return (-1);
                }
            }
            return (0);
        }
        public static void Close()
        {
            rk.Close();
        }
        public static short Value(string name, short value)
        {
            // Without an explicit kind, SetValue stores only Int32 as a DWord, so short, ushort
            // and uint values are saved as their text and parsed back by Restore through Convert.
            rk.SetValue(name, value);
            return (0);
        }
        public static short Value(string name, ushort value)
        {
            rk.SetValue(name, value);
            return (0);
        }
        public static short Value(string name, uint value)
        {
            rk.SetValue(name, value);
            return (0);
        }
        public static short Value(string name, int value)
        {
            // Written as a 64-bit QWord; Restore reads it back with Convert.ToInt32, which
            // succeeds because the stored number came from an int.
            rk.SetValue(name, value, RegistryValueKind.QWord);
            return (0);
        }
        public static short Value(string name, string value)
        {
            rk.SetValue(name, value);
            return (0);
        }
        public static short Value(string name, bool value)
        {
            if (value)
            {
                // The literals 1 and 0 are Int32, so the flag is stored as a DWord, which
                // Restore's bool overload unboxes as an int.
                rk.SetValue(name, 1);
            }
            else
            {
                rk.SetValue(name, 0);
            }
            return (0);
        }
        public static short Write(string name, short value)
        {
            // Each Write opens the key, sets one value and closes it again, so a run of writes
            // opens the key once per setting.
            if (Open() == 0)
            {
                Value(name, value);
                Close();
                return (0);
            }
            return (-1);
        }
        public static short Write(string name, ushort value)
        {
            if (Open() == 0)
            {
                Value(name, value);
                Close();
                return (0);
            }
            return (-1);
        }
        public static short Write(string name, uint value)
        {
            if (Open() == 0)
            {
                Value(name, value);
                Close();
                return (0);
            }
            return (-1);
        }
        public static short Write(string name, int value)
        {
            if (Open() == 0)
            {
                Value(name, value);
                Close();
                return (0);
            }
            return (-1);
        }
        public static short Write(string name, string value)
        {
            if (Open() == 0)
            {
                Value(name, value);
                Close();
                return (0);
            }
            return (-1);
        }
        public static short Write(string name, bool value)
        {
            if (Open() == 0)
            {
                Value(name, value);
                Close();
                return (0);
            }
            return (-1);
        }
    }

    static class Restore
    {
        static RegistryKey rk = null;

        public static short Open()
        {
            // Opens read-only and returns -1 when the subkey is absent, in which case Read hands
            // back the caller's default unchanged.
            rk = Registry.CurrentUser.OpenSubKey("EVRAFEN_Gazelle", false);
            if (rk == null)
            {
                return (-1);
            }
            return (0);
        }
        public static void Close()
        {
            if (rk != null)
            {
                rk.Close();
            }
        }
        public static short Value(string name, short def)
        {
            if (rk != null)
            {
                // GetValue returns the supplied default when the name is missing, so the
                // conversion then just turns the default back into its own type.
                object s = rk.GetValue(name, def);
                return Convert.ToInt16(s);
            }
            return (def);
        }
        public static ushort Value(string name, ushort def)
        {
            if (rk != null)
            {
                object s = rk.GetValue(name, def);
                return Convert.ToUInt16(s);
            }
            return (def);
        }
        public static uint Value(string name, uint def)
        {
            if (rk != null)
            {
                object s = rk.GetValue(name, def);
                return Convert.ToUInt32(s);
            }
            return (def);
        }
        public static int Value(string name, int def)
        {
            if (rk != null)
            {
                object s = rk.GetValue(name, def);
                return Convert.ToInt32(s);
            }
            return (def);
        }
        public static string Value(string name, string value)
        {
            if (rk != null)
            {
                // When the name is missing, the default passed in comes back as the result.
                string s = (string)rk.GetValue(name, value);
                return s;
            }
            return (value);
        }
        public static bool Value(string name, bool value)
        {
            if (rk != null)
            {
                // The default is turned into 1 or 0 so a missing value maps back to the same bool.
                int v = 0;
                if (value)
                    v = 1;

                int s = (int)rk.GetValue(name, v);
                // Any nonzero stored number reads as true.
                if (s == 0)
                    return false;
                return true;
            }
            return (value);
        }
        public static short Read(string name, short value)
        {
            short r = value;
            // The default is returned whenever the key cannot be opened, so Read never signals
            // failure separately.
            if (Open() == 0)
            {
                r = Value(name, value);
                Close();
            }
            return r;
        }
        public static ushort Read(string name, ushort value)
        {
            ushort r = value;
            if (Open() == 0)
            {
                r = Value(name, value);
                Close();
            }
            return r;
        }
        public static uint Read(string name, uint value)
        {
            uint r = value;
            if (Open() == 0)
            {
                r = Value(name, value);
                Close();
            }
            return r;
        }
        public static int Read(string name, int value)
        {
            int r = value;
            if (Open() == 0)
            {
                r = Value(name, value);
                Close();
            }
            return r;
        }
        public static string Read(string name, string value)
        {
            string s = value;
            if (Open() == 0)
            {
                s = Value(name, value);
                Close();
            }
            return (s);
        }
        public static bool Read(string name, bool value)
        {
            bool r = value;
            if (Open() == 0)
            {
                r = Value(name, value);
                Close();
            }
            return r;
        }

    }
}
