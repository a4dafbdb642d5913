// Stand-in for InputSimulator's WindowsInput.InputSimulator (the outside library is not served
// here): sends keyboard input to the active window through the Windows user32 API.
namespace WindowsInput
{
    public class InputSimulator
    {
        public KeyboardSimulator Keyboard { get; } = new KeyboardSimulator();
    }
}
