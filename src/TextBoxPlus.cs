using System;
using System.Drawing;
using System.Windows.Forms;

namespace CustomControls
{
    /// <summary>
    /// A text box with a small button beside it; a click on the button raises ButtonClicked with
    /// this control as sender.
    /// </summary>
    public class TextBoxPlus : UserControl
    {
        private TextBox box = new TextBox();
        private Button button = new Button();

        public event EventHandler ButtonClicked;

        public TextBoxPlus()
        {
            button.Text = "...";
            button.Width = 24;
            button.Dock = DockStyle.Right;
            button.Click += delegate(object sender, EventArgs e)
            {
                if (ButtonClicked != null) ButtonClicked(this, e);
            };
            box.Dock = DockStyle.Fill;
            Controls.Add(box);
            Controls.Add(button);
        }

        public TextBox Box { get { return box; } }

        public override string Text { get { return box.Text; } set { box.Text = value; } }

        public override Color BackColor { get { return box.BackColor; } set { box.BackColor = value; } }
    }
}
