// Stand-in for InputSimulator's WindowsInput.Native.VirtualKeyCode (the outside library is not
// served here): the Windows virtual-key codes that the code presses.
namespace WindowsInput.Native
{
    public enum VirtualKeyCode
    {
        ESCAPE = 0x1B,
    }
}
