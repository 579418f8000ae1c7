/*
 * Hosts a single TerminalControl and keeps it filling the available space: whenever this control
 * is resized or its Font is set, the inner terminal picks the largest font whose 80 by 25
 * character grid fits this control's size, and is then centered by splitting the leftover width
 * and height evenly. The Font property is forwarded to the inner terminal, so both report the same
 * font.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ManageabilityStack;

namespace IntelAmtControls
{
    public class TerminalAutoSizeControl : UserControl
    {
        TerminalControl terminalControl;
        private System.ComponentModel.IContainer components = null;

        public override Font Font
        {
            get
            {
                return terminalControl.Font;
            }
            set
            {
                terminalControl.Font = value;
                Size ss = terminalControl.SetFontForSize(this.Size);
                // Centering example: a host of 569x362 with a terminal that came back 562x353
                // places the terminal at ((569-562)/2, (362-353)/2) = (3, 4).
                terminalControl.Location = new System.Drawing.Point((this.Size.Width - ss.Width) / 2, (this.Size.Height - ss.Height) / 2);
            }
        }

        public TerminalControl Terminal { get { return terminalControl; } }

        public TerminalAutoSizeControl()
        {
            InitializeComponent();
            // Font's getter returns the terminal's own font, so this assigns the terminal its
            // current font, which raises its font-changed handling and recomputes its cell size.
            terminalControl.Font = this.Font;
        }

        private void TerminalAutoSizeControl_Load(object sender, EventArgs e)
        {
            
        }

        private void TerminalAutoSizeControl_SizeChanged(object sender, EventArgs e)
        {
            // SizeChanged can be raised while InitializeComponent is still setting up this
            // control, so the terminal reference is checked before use.
            if ((terminalControl != null) && (this.Size != null))
            {
                Size ss = terminalControl.SetFontForSize(this.Size);
                terminalControl.Location = new System.Drawing.Point((this.Size.Width - ss.Width) / 2, (this.Size.Height - ss.Height) / 2);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.terminalControl = new IntelAmtControls.TerminalControl();
            this.SuspendLayout();
            // 
            // terminalControl
            // 
            this.terminalControl.BackColor = System.Drawing.Color.Transparent;
            this.terminalControl.Enabled = false;
            this.terminalControl.Location = new System.Drawing.Point(0, 0);
            this.terminalControl.Name = "terminalControl";
            this.terminalControl.Size = new System.Drawing.Size(562, 353);
            this.terminalControl.TabIndex = 0;
            // 
            // TerminalAutoSizeControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.Controls.Add(this.terminalControl);
            this.DoubleBuffered = true;
            this.Enabled = false;
            this.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "TerminalAutoSizeControl";
            this.Size = new System.Drawing.Size(569, 362);
            this.Load += new System.EventHandler(this.TerminalAutoSizeControl_Load);
            this.SizeChanged += new System.EventHandler(this.TerminalAutoSizeControl_SizeChanged);
            this.ResumeLayout(false);

        }
    }
}
