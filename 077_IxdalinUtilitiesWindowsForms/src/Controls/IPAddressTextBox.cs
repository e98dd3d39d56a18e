/*
 * A dotted IPv4 entry control built from four three-character text boxes separated by dot labels;
 * its Text property joins and splits the four parts. Each box accepts only digits and control
 * characters, moves focus forward on a dot or after a third digit, and moves back on backspace
 * when empty. Each box remembers its text on gaining focus and restores it on losing focus if the
 * number exceeds 255. Every edit raises the control's TextChanged so bindings to Text see the
 * change, and Ctrl+V in the first box pastes a whole address.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Ixdalin.Utilities.WindowsForms.Properties;

#endregion

namespace Ixdalin.Utilities.WindowsForms.Controls
{
    [ComplexBindingProperties("Text")]
    public class IPAddressTextBox : UserControl
    {
        #region Private fields

        /// <summary>
        /// Text of the box that last gained focus, restored by LostFocus when the entry exceeds
        /// 255. One field serves all four boxes because only one holds focus at a time.
        /// </summary>
        private string currentValue = string.Empty;

        private IContainer components;
        private TextBox tbIP4;
        private Label label3;
        private TextBox tbIP3;
        private Label label2;
        private TextBox tbIP2;
        private Label label1;
        private TextBox tbIP1;

        #endregion

        #region CTOR

        /// <summary>
        ///   Creates a new instance of the <see cref = "IPAddressTextBox" /> class.
        /// </summary>
        public IPAddressTextBox()
        {
            InitializeComponent();
        }

        #endregion

        #region Add Border by Code
        /// <summary>
        /// Nativ-Imports for adding Borders
        /// </summary>
        [System.Runtime.InteropServices.DllImport("User32.dll")]
        internal static extern IntPtr GetDCEx(IntPtr hWnd, IntPtr hRgn, Int32 flags);

        [System.Runtime.InteropServices.DllImport("User32.dll")]
        internal static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

        private void GotFocus(object sender, EventArgs e)
        {
            currentValue = (sender as TextBox).Text;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // The rectangle is drawn on a device context from GetDCEx for the control's window
            // rather than on the paint Graphics. The context is released after the Graphics is
            // disposed.
            if (this.BorderStyle == BorderStyle.FixedSingle)
            {
                IntPtr hWnd = this.Handle;
                IntPtr hRgn = IntPtr.Zero;

                IntPtr dc = GetDCEx(hWnd, hRgn, 0x00000400 | 0x00000002 | 0x00000001);
                using (Graphics g = Graphics.FromHdc(dc))
                {

                    // Subtracting 1 keeps the one-pixel outline inside the window; at the default
                    // 134 x 18 size it runs from (0,0) to (133,17).
                    Rectangle rec = new Rectangle(0, 0, this.Width - 1, this.Height - 1);

                    System.Drawing.Pen p = new Pen(System.Drawing.Color.FromArgb(101, 147, 207), 1);
                    g.DrawRectangle(p, rec);

                }
                ReleaseDC(hWnd, dc);
            }
        }
        #endregion

        private void LostFocus(object sender, EventArgs e)
        {
            var tb = sender as TextBox;
            // Only non-empty text is converted. An entry such as 300 reverts to the text the box
            // had on focus, and focus returns to the box; 255 or less is kept.
            if (string.IsNullOrEmpty(tb.Text) == false && Convert.ToInt32(tb.Text) > byte.MaxValue)
            {
                tb.Text = currentValue;
                MessageBox.Show(Resources.ValueTooBigMessage, Resources.ErrorCaption, MessageBoxButtons.OK,
                                MessageBoxIcon.Hand);
                tb.Focus();
            }
        }

        private void TbIPKeyPress(object sender, KeyPressEventArgs e)
        {
            var tb = sender as TextBox;

            // Allow only controll characters and Numbers
            if (char.GetUnicodeCategory(e.KeyChar) != UnicodeCategory.Control &&
                char.GetUnicodeCategory(e.KeyChar) != UnicodeCategory.DecimalDigitNumber)
            {
                // Stop the character from being entered into the control since it is illegal.
                e.Handled = true;
            }

            if (e.KeyChar == '.')
            {
                // Jump right to next control
                SelectNextControl(tb, true, true, false, false);
            }

            // ConsoleKey.Backspace has the value 8, the backspace character. It steps back only
            // when the box is already empty, so erasing the last digit takes one press and leaving
            // the box takes another.
            if (e.KeyChar == (char)ConsoleKey.Backspace && string.IsNullOrEmpty(tb.Text))
            {
                // Jump back to previous control
                SelectNextControl(tb, false, true, false, false);
            }
        }

        private void TbIPTextChanged(object sender, EventArgs e)
        {
            var tb = sender as TextBox;

            int number;
            // Text that is not an integer, including empty text after deleting, is set to empty,
            // which also clears pasted letters.
            if (int.TryParse(tb.Text, out number) == false)
            {
                tb.Text = string.Empty;
            }
            else
            {
                // SelectionStart 3 means the caret follows a third character, the MaxLength, so
                // typing 1, 9, 2 moves on to the next box.
                if (tb.SelectionStart == 3)
                {
                    // Jump right to next control
                    SelectNextControl(tb, true, true, false, false);
                }
            }

            // Update the IP - Property
            OnTextChanged(e);
        }

        /// <summary>
        ///   Gets or sets the IP.
        /// </summary>
        /// <value>The IP.</value>
        [Bindable(true, BindingDirection.TwoWay)]
        [Browsable(true)]
        public override string Text
        {
            // The resource format string receives the four box texts in order as arguments 0 to 3.
            get
            {
                // Concatenate the 4 Field-values
                return string.Format(Resources.IPAddressFormatString, tbIP1.Text, tbIP2.Text, tbIP3.Text, tbIP4.Text);
            }

            set
            {
                // Null, empty, or anything other than exactly four dot-separated parts is ignored,
                // and the boxes keep their text. Each assignment runs TbIPTextChanged, which
                // clears non-integer parts.
                if (string.IsNullOrEmpty(value) == false)
                {
                    var ipparts = value.Split('.');
                    if (ipparts.Length == 4)
                    {
                        tbIP1.Text = ipparts[0];
                        tbIP2.Text = ipparts[1];
                        tbIP3.Text = ipparts[2];
                        tbIP4.Text = ipparts[3];
                    }
                }
            }
        }

        private void TbIP1KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+V routes the clipboard text through the Text setter, and SuppressKeyPress keeps
            // the key from reaching the box as a character. Only the first box has this handler.
            if (e.Control && (e.KeyCode == Keys.V))
            {
                Text = Clipboard.GetText();
                e.SuppressKeyPress = true;
            }
        }

        #region Designer

        /// <summary>
        ///   Releases the resources used by the control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.tbIP4 = new TextBox();
            this.label3 = new Label();
            this.tbIP3 = new TextBox();
            this.label2 = new Label();
            this.tbIP2 = new TextBox();
            this.label1 = new Label();
            this.tbIP1 = new TextBox();
            this.SuspendLayout();
            // 
            // tbIP4
            // 
            this.tbIP4.BorderStyle = BorderStyle.None;
            this.tbIP4.Location = new Point(100, 3);
            this.tbIP4.MaxLength = 3;
            this.tbIP4.Name = "tbIP4";
            this.tbIP4.Size = new Size(26, 13);
            this.tbIP4.TabIndex = 4;
            this.tbIP4.TextAlign = HorizontalAlignment.Center;
            this.tbIP4.TextChanged += this.TbIPTextChanged;
            this.tbIP4.GotFocus += this.GotFocus;
            this.tbIP4.KeyPress += this.TbIPKeyPress;
            this.tbIP4.LostFocus += this.LostFocus;
            // 
            // label3
            // 
            this.label3.Location = new Point(93, 3);
            this.label3.Name = "label3";
            this.label3.Size = new Size(11, 13);
            this.label3.TabIndex = 19;
            this.label3.Text = ".";
            // 
            // tbIP3
            // 
            this.tbIP3.BorderStyle = BorderStyle.None;
            this.tbIP3.Location = new Point(67, 3);
            this.tbIP3.MaxLength = 3;
            this.tbIP3.Name = "tbIP3";
            this.tbIP3.Size = new Size(26, 13);
            this.tbIP3.TabIndex = 3;
            this.tbIP3.TextAlign = HorizontalAlignment.Center;
            this.tbIP3.TextChanged += this.TbIPTextChanged;
            this.tbIP3.GotFocus += this.GotFocus;
            this.tbIP3.KeyPress += this.TbIPKeyPress;
            this.tbIP3.LostFocus += this.LostFocus;
            // 
            // label2
            // 
            this.label2.Location = new Point(61, 3);
            this.label2.Name = "label2";
            this.label2.Size = new Size(11, 13);
            this.label2.TabIndex = 18;
            this.label2.Text = ".";
            // 
            // tbIP2
            // 
            this.tbIP2.BorderStyle = BorderStyle.None;
            this.tbIP2.Location = new Point(36, 3);
            this.tbIP2.MaxLength = 3;
            this.tbIP2.Name = "tbIP2";
            this.tbIP2.Size = new Size(26, 13);
            this.tbIP2.TabIndex = 2;
            this.tbIP2.TextAlign = HorizontalAlignment.Center;
            this.tbIP2.TextChanged += this.TbIPTextChanged;
            this.tbIP2.GotFocus += this.GotFocus;
            this.tbIP2.KeyPress += this.TbIPKeyPress;
            this.tbIP2.LostFocus += this.LostFocus;
            // 
            // label1
            // 
            this.label1.Location = new Point(28, 3);
            this.label1.Name = "label1";
            this.label1.Size = new Size(11, 13);
            this.label1.TabIndex = 16;
            this.label1.Text = ".";
            // 
            // tbIP1
            // 
            this.tbIP1.BorderStyle = BorderStyle.None;
            this.tbIP1.Location = new Point(3, 3);
            this.tbIP1.MaxLength = 3;
            this.tbIP1.Name = "tbIP1";
            this.tbIP1.Size = new Size(26, 13);
            this.tbIP1.TabIndex = 1;
            this.tbIP1.TextAlign = HorizontalAlignment.Center;
            this.tbIP1.TextChanged += this.TbIPTextChanged;
            this.tbIP1.GotFocus += this.GotFocus;
            this.tbIP1.KeyDown += this.TbIP1KeyDown;
            this.tbIP1.KeyPress += this.TbIPKeyPress;
            this.tbIP1.LostFocus += this.LostFocus;
            // 
            // IPAddressTextBox
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.Window;
            this.BorderStyle = BorderStyle.FixedSingle;
            this.Controls.Add(this.tbIP4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.tbIP3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.tbIP2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tbIP1);
            this.Name = "IPAddressTextBox";
            this.Size = new Size(134, 18);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
