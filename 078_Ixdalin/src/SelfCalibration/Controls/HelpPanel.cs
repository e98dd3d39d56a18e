/*
 * Shows a headline label above help text that is painted directly onto the control, wrapped inside
 * a margin, with an optional separator line. The hidden m_layoutPanel holds no content; only its
 * location and width are used, for the separator line and for GetRequiredHeight. The constructor
 * sets the appearances in a fixed order. OnResize and SetHelpText recompute sizes from m_offset
 * and then repaint. Two static helpers place a label horizontally relative to another control.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Ixdalin.SelfCalibration.Controls
{
  class HelpPanel : UserControl
  {
    private Panel m_layoutPanel;
    private Label m_headline;
    private string m_helpText = "";
    private Font m_font;
    private SolidBrush m_brush;
    private Pen m_pen;
    private int m_separation;
    private bool m_drawSeparator;

    private Point m_offset = new Point(5,5);

    private void InitializeComponent()
    {
        this.m_headline = new System.Windows.Forms.Label();
        this.m_layoutPanel = new System.Windows.Forms.Panel();
        this.SuspendLayout();
        // 
        // m_headline
        // 
        this.m_headline.AutoSize = true;
        this.m_headline.Font = new System.Drawing.Font("Arial Narrow", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.m_headline.ForeColor = System.Drawing.SystemColors.ActiveCaption;
        this.m_headline.Location = new System.Drawing.Point(0, 0);
        this.m_headline.Margin = new System.Windows.Forms.Padding(0);
        this.m_headline.Name = "m_headline";
        this.m_headline.Size = new System.Drawing.Size(94, 29);
        this.m_headline.TabIndex = 0;
        this.m_headline.Text = "Headline";
        // 
        // m_layoutPanel
        // 
        this.m_layoutPanel.Location = new System.Drawing.Point(5, 32);
        this.m_layoutPanel.Name = "m_layoutPanel";
        this.m_layoutPanel.Size = new System.Drawing.Size(497, 17);
        this.m_layoutPanel.TabIndex = 1;
        // 
        // HelpPanel
        // 
        this.Controls.Add(this.m_layoutPanel);
        this.Controls.Add(this.m_headline);
        this.DoubleBuffered = true;
        this.Name = "HelpPanel";
        this.Size = new System.Drawing.Size(563, 104);
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    public HelpPanel()
    {
      // The pen must exist before SetSeparatorAppearance recolours it, and the headline font must
      // be set before that call reads the font's height to place the panel.
      m_pen = new Pen(Color.Black, 1.0f);
      InitializeComponent();
      SetHeadlineAppearance(12, Color.Black);
      SetTextAppearance(8, Color.DarkGray);
      SetSeparatorAppearance(6, Color.DarkGray, true);
      m_layoutPanel.Visible = false;
      m_layoutPanel.AutoSize = false;
    }

 
    protected override void OnResize(EventArgs e)
    {
      base.OnResize(e);
      m_headline.Location = m_offset;
      // The width leaves m_offset.X free on both sides; with the default offset of 5 and a 563
      // pixel control, this gives 553.
      m_layoutPanel.Width = this.Width - 2*m_offset.X;
      this.Invalidate();
    }

    protected override void OnPaint(PaintEventArgs e)
    {
      Graphics g = e.Graphics;

      int left = m_layoutPanel.Location.X;
      int top = m_headline.Bottom;

      // The text fills the area below the headline, inset by the offset on every side, and
      // DrawString wraps it to fit this rectangle.
      Rectangle rectangle = new Rectangle(m_offset.X,
        top + m_offset.Y,
        this.Width - 2 * m_offset.X, this.Height - top - 2 * m_offset.Y);
      
      g.DrawString(m_helpText, m_font, m_brush, rectangle);

      if (m_drawSeparator)
      {
        // The line sits 5 pixels above the headline's bottom edge and ends at the x coordinate
        // equal to the panel's width.
        top -= 5;
        g.DrawLine(m_pen, left, top, m_layoutPanel.Width, top);
      }
    }

    public void SetHelpText(string caption, string text)
    {
      // Limiting the auto-sized headline to the control's width makes a long caption wrap instead
      // of running past the edge.
      m_headline.MaximumSize = new Size(this.Width - 2 * m_offset.X, this.Height);
      m_headline.Text = caption;
      m_helpText = text;
      this.Invalidate();
    }

    public void SetSeparatorAppearance(int height, Color c, bool show)
    {
      m_separation = height;
      m_pen.Color = c;
      m_drawSeparator = show;
      m_layoutPanel.Location = new Point(m_headline.Location.X + this.DefaultMargin.Left, m_headline.Location.Y + m_headline.Font.Height);
    }

    public void SetHeadlineAppearance(int fontsize, Color c)
    {
      m_headline.ForeColor = c;
      m_headline.Font = new Font(FontFamily.GenericSansSerif, (float)fontsize);
      m_headline.Location = m_offset;
    }

    public void SetTextAppearance(int fontsize, Color c)
    {
      m_font = new Font(FontFamily.GenericSansSerif, (float)fontsize);
      m_brush = new SolidBrush(c);
    }

    public Point Offset
    {
      get { return m_offset; }
      set { m_offset = value; }
    }

    public Font TextFont
    {
      get { return m_font; }
    }


    public int GetRequiredHeight()
    {
      return m_layoutPanel.Location.Y + m_layoutPanel.Height + 10;
    }



    /// <summary>
    /// Only X changes: for a control at X=100 that is 80 wide and a label 40 wide, Center gives
    /// 100+40-20=120, Far gives 140 and Near gives 100.
    /// </summary>
    public static void AlignLabel(Label label, Control control, StringAlignment alignment)
    {
      Point offset = new Point();
      offset.Y = label.Location.Y;

      switch( alignment)
      {
        case StringAlignment.Center:
          offset.X = control.Location.X + (int)(0.5 * control.Width) - (int)(0.5 * label.Width);
          break;
        case StringAlignment.Far:
          offset.X = (control.Location.X + control.Width) - label.Width;
          break;
        case StringAlignment.Near:
          offset.X = control.Location.X;
          break;
      }
      label.Location = offset;
    }

    public static void FlowAlignLabel(Label label, Control control, StringAlignment alignment, int margin)
    {
      Point offset = new Point();
      offset.Y = label.Location.Y;

      switch ( alignment )
      {
        case StringAlignment.Center:
          offset.X = control.Location.X + (int)(0.5 * control.Width) - (int)(0.5 * label.Width);
          break;
        case StringAlignment.Far:
          offset.X = (control.Location.X + control.Width) + margin;
          break;
        case StringAlignment.Near:
          offset.X = control.Location.X - label.Width - margin;
          break;
      }      
      label.Location = offset;
    }
   
  }
}
