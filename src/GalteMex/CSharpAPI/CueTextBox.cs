using System.Drawing;
using System.Windows.Forms;

namespace GalteMex.CSharpAPI
{
    /// <summary>
    /// A TextBox that shows its Cue greyed while it is empty and unfocused. The cue is drawn after
    /// the box has painted itself, so it needs no native cue-banner support.
    /// </summary>
    public class CueTextBox : TextBox
    {
        private const int WM_PAINT = 0x000F;
        private string cue;

        public string Cue
        {
            get { return cue; }
            set { cue = value; Invalidate(); }
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg == WM_PAINT && TextLength == 0 && !Focused && !string.IsNullOrEmpty(cue))
            {
                using (Graphics g = CreateGraphics())
                {
                    TextRenderer.DrawText(g, cue, Font, ClientRectangle, SystemColors.GrayText, BackColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
                }
            }
        }

        protected override void OnGotFocus(System.EventArgs e)
        {
            base.OnGotFocus(e);
            Invalidate();
        }

        protected override void OnLostFocus(System.EventArgs e)
        {
            base.OnLostFocus(e);
            Invalidate();
        }
    }
}
