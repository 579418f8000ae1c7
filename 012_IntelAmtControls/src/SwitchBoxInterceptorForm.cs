using System;
using ManageabilityStack;

namespace IntelAmtControls
{
    /// <summary>
    /// The switchbox packet viewer: the stack's log of its calls, the switchbox requests among them.
    /// </summary>
    public class SwitchBoxInterceptorForm : AmtDebugForm
    {
        public SwitchBoxInterceptorForm()
        {
            Text = "Switchbox Packet Viewer";
        }
    }
}
