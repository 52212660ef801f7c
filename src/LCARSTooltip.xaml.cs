/*
 * Popup whose text, font size and cursor are forwarded to the tblContent element inside it rather
 * than set on the popup itself.
 */
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace LCARS_Terminal
{
    public partial class LCARSTooltip : Popup
    {
        public LCARSTooltip()
        {
            InitializeComponent();
        }

        /// <summary>
        /// These members hide the popup's own Cursor and FontSize, so reads and writes go only to
        /// tblContent.
        /// </summary>
        public Cursor Cursor
        {
            get { return tblContent.Cursor; }
            set { tblContent.Cursor = value; }
        }
        public double FontSize
        {
            get { return tblContent.FontSize; }
            set { tblContent.FontSize = value; }
        }
        public string Text
        {
            get { return tblContent.Text; }
            set { tblContent.Text = value; }
        }
    }
}
