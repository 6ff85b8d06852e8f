/*
 * A modal right-to-left message box with one button per caption. ShowMsgBox returns the index of
 * the clicked button. The box has no close box, so it always ends with a click.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DoctorSupportCenter
{
    /// <summary>
    /// Stays -1 until a button click stores that button's index, so -1 comes back if the dialog
    /// closes in any other way.
    /// </summary>
    public class frmMsgBox : Form
    {
        private Label lblMessage;
        private FlowLayoutPanel flpButtons;
        private int m_Result = -1;

        public frmMsgBox()
        {
            InitializeComponent();
        }

        public int ShowMsgBox(string message, string[] buttons)
        {
            lblMessage.Text = message;
            for (int i = 0; i < buttons.Length; i++)
            {
                Button btn = new Button();
                btn.Name = "btn" + i;
                btn.Text = buttons[i];
                // Tag carries the caption's position in buttons, which btn_Click turns back into
                // the result; with two captions, clicking the second returns 1.
                btn.Tag = i;
                btn.AutoSize = true;
                btn.MinimumSize = new Size(90, 28);
                btn.Click += new EventHandler(this.btn_Click);
                flpButtons.Controls.Add(btn);
            }

            // ShowDialog blocks until btn_Click calls Close, so m_Result is already set when it is
            // returned.
            ShowDialog();
            return m_Result;
        }

        void btn_Click(object sender, EventArgs e)
        {
            m_Result = (int)((Control)sender).Tag;
            Close();
        }

        void InitializeComponent()
        {
            this.lblMessage = new Label();
            this.flpButtons = new FlowLayoutPanel();
            this.SuspendLayout();
            // 
            // lblMessage
            // 
            this.lblMessage.Dock = DockStyle.Fill;
            this.lblMessage.Font = new Font("Arial", 10F, FontStyle.Regular, GraphicsUnit.Point, 177);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Padding = new Padding(10);
            this.lblMessage.TextAlign = ContentAlignment.MiddleRight;
            // 
            // flpButtons
            // 
            this.flpButtons.Dock = DockStyle.Bottom;
            this.flpButtons.FlowDirection = FlowDirection.LeftToRight;
            this.flpButtons.Name = "flpButtons";
            this.flpButtons.Padding = new Padding(6);
            this.flpButtons.Size = new Size(420, 44);
            // 
            // frmMsgBox
            // 
            this.ClientSize = new Size(420, 170);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.flpButtons);
            this.ControlBox = false;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "frmMsgBox";
            this.RightToLeft = RightToLeft.Yes;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "דוקטור - מרכז תמיכה";
            this.ResumeLayout(false);
        }
    }
}
