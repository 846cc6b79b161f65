/*
 * Text box that forwards pasted text to a Connection. On WM_PASTE with text on the clipboard, it
 * pastes into a throwaway TextBox to read the text, writes it with a trailing carriage return
 * through con while ignoring send errors, and then lets the normal paste go ahead. Pastes without
 * text are dropped.
 */
using System.Windows.Forms;
using Common;

namespace TC65Conf
{
    public class myTextBox : TextBox
    {
        
        public myTextBox()
        {
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
        }


        private const int WM_PASTE = 0x0302;
        public Connection con;
        // где con = Connection класса Common, которому перенаправляется вставленный текст
        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case WM_PASTE:
                    if (Clipboard.ContainsText())
                    {
                        TextBox t = new TextBox();
                        t.Paste();
                        try
                        {
                            con.WriteLine(t.Text + '\r');
                        }
                        catch {}
                        base.WndProc(ref m);
                    }
                    break;
                default:
                    base.WndProc(ref m);
                    break;
            }
        }
    }
}
