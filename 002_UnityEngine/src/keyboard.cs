using System;
using UnityEngine;

/// <summary>
/// Keyboard state by Unity key name ("j", "escape", ...): DownMoment[key] is true on the frame
/// the key goes down, Pressing[key] while it is held.
/// </summary>
public static class keyboard
{
    public class KeyTable
    {
        private readonly Func<string, bool> read;

        public KeyTable(Func<string, bool> read)
        {
            this.read = read;
        }

        public bool this[string key]
        {
            get
            {
                return read(key);
            }
        }
    }

    public static readonly KeyTable DownMoment = new KeyTable(Input.GetKeyDown);
    public static readonly KeyTable Pressing = new KeyTable(Input.GetKey);
}
