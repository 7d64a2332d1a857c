/*
 * Tab control that swallows message 4904 at run time, answering zero; other messages reach the
 * base handler.
 */
using System;
using System.Windows.Forms;

namespace System.Windows.Forms
{
    public class WizardTabControl : TabControl
    {
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            if (m.Msg == 4904 && !DesignMode)
            {
                m.Result = IntPtr.Zero;
                return;
            }
            // In design mode, 4904 also gets here.
            base.WndProc(ref m);
        }
    }
}
