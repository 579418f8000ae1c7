using System;
using System.Drawing;
using System.Windows.Forms;

namespace ResourceTranslator
{
    /// <summary>
    /// Tool window of View, String locations: lists where the selected string stands
    /// (folder - file - resource name, one a line).
    /// </summary>
    public class StringLocationForm : Form
    {
        private TextBox locationTextBox;

        public StringLocationForm()
        {
            this.locationTextBox = new TextBox();
            this.locationTextBox.Dock = DockStyle.Fill;
            this.locationTextBox.Multiline = true;
            this.locationTextBox.ReadOnly = true;
            this.locationTextBox.ScrollBars = ScrollBars.Both;
            this.locationTextBox.WordWrap = false;
            this.ClientSize = new Size(480, 160);
            this.Controls.Add(this.locationTextBox);
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.ShowInTaskbar = false;
            this.Text = "String locations";
        }

        public void SetText(String text)
        {
            this.locationTextBox.Text = text;
        }
    }
}
