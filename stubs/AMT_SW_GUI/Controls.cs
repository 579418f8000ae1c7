// Stand-in for the outside skinned control kit AMT_SW_GUI: plain WinForms controls under the kit's
// names, with the constructors and the one method (InnerPane.SetTopLeftImage) the KVM viewer calls.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AMT_SW_GUI
{
    /// <summary>A framed panel; its top-left image is drawn in the corner.</summary>
    public class InnerPane : Panel
    {
        private Image _topLeft;

        public void SetTopLeftImage(Image image)
        {
            _topLeft = image;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (_topLeft != null) e.Graphics.DrawImage(_topLeft, 0, 0, _topLeft.Width, _topLeft.Height);
        }
    }

    public class AMT_Lable : Label
    {
        public AMT_Lable() { }
        public AMT_Lable(IContainer container) { if (container != null) container.Add(this); }
    }

    public class AMT_OuterButton : Button
    {
        public AMT_OuterButton() { }
        public AMT_OuterButton(IContainer container) { if (container != null) container.Add(this); }
    }

    public class AMT_InnerButton : Button
    {
        public AMT_InnerButton() { }
        public AMT_InnerButton(IContainer container) { if (container != null) container.Add(this); }
    }

    public class AMT_CheckBox : CheckBox
    {
        public AMT_CheckBox() { }
        public AMT_CheckBox(IContainer container) { if (container != null) container.Add(this); }
    }

    public class AMT_RadioButton : RadioButton
    {
        public AMT_RadioButton() { }
        public AMT_RadioButton(IContainer container) { if (container != null) container.Add(this); }
    }
}
