// Stand-in for InputSimulator's WindowsInput keyboard simulator (the outside library is not served
// here): presses keys through the Windows user32 API; where user32 is missing (not Windows) the call
// throws DllNotFoundException.
using System;
using System.Runtime.InteropServices;
using WindowsInput.Native;

namespace WindowsInput
{
    public class KeyboardSimulator
    {
        private const uint KeyEventKeyUp = 0x0002;

        [DllImport("user32.dll")]
        private static extern void keybd_event(byte virtualKey, byte scanCode, uint flags, UIntPtr extraInfo);

        /// <summary>
        /// Presses and releases the key, as one stroke of the keyboard would.
        /// </summary>
        public void KeyPress(VirtualKeyCode keyCode)
        {
            keybd_event((byte)keyCode, 0, 0, UIntPtr.Zero);
            keybd_event((byte)keyCode, 0, KeyEventKeyUp, UIntPtr.Zero);
        }
    }
}
