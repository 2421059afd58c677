// Stand-in for native mouse input (Windows SendInput) that clicks a control so it takes the keyboard focus.
// Here the click is done through WinForms: the control's form is activated and the control focused.
using System.Windows.Forms;

namespace CalvaVo
{
    internal static class NativeInput
    {
        internal static void ClickControl(Control control)
        {
            control.FindForm()?.Activate();
            control.Focus();
        }
    }
}
