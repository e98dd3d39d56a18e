using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Ixdalin.SelfCalibration.Controls
{	
    
    /// <summary>
    /// Carousel control shows the control panel for page switching
    /// </summary>
    public class CarouselControlPanel : UserControl
    {
        #region Constants
        /// <summary>
        /// Padding for control panel and buttons
        /// </summary>
        public const int padding    = 3;
        /// <summary>
        /// Size of the buttons
        /// </summary>
        public const int buttonSize = 11; // width and height of button
        /// <summary>
        /// Spacing between buttons
        /// </summary>
        public const int buttonSpacing = 6; // space between buttons
        /// <summary>
        /// Size of the font
        /// </summary>
        public const int fontSize = 8; 
        #endregion Constants

        #region Events
        /// <summary>
        /// Informs the listener to change the page
        /// </summary>
        /// <param name="idx">Index of the page</param>
        /// <param name="page">Page to be shown</param>
        public delegate void ShowPageHandler(int idx, string page);
        /// <summary>
        /// Indicate the listener that a page should be displayed
        /// </summary>
        public event ShowPageHandler ShowPage;
        #endregion Events

        #region Helper
        class PageButton
        {
            public string name;
            public RectangleF bounds;
            public bool hover;            
        };
        #endregion Helper

        #region Properties
        // calculate the default height of the control panel depending on its contents
        /// <summary>
        /// Get the default height of the control panel.
        /// </summary>
        /// <returns>The calculated height of the control panel.</returns>
        public static int GetDefaultHeight()
        {
            // For example, a default font height of 13 gives 3*4+11+13 = 36 px.
            return padding*4+buttonSize+SystemFonts.DefaultFont.Height;
        }
        private bool allowDirectNavigation_ = false;
        /// <summary>
        /// Allow direct navigation, but not showing the wizard steps in progress
        /// </summary>
        public bool AllowDirectNavigation
        {
            get { return allowDirectNavigation_; }
            set
            {
                allowDirectNavigation_ = value;
            }
        }
        
        private bool bigEdgyButtons_ = true;

        /// <summary>
        /// Initialize properties
        /// </summary>
        public bool ShowDirectionButtons
        {
            set
            {
                showDirectionButtons_ = value;
            }
        }
        /// <summary>
        /// Initialize properties
        /// </summary>
        public bool BigDirectionButtons
        {
            set
            {
                bigEdgyButtons_ = value;
            }
        }

        private bool showDirectionButtons_ = true;
        /// <summary>
        /// show buttons that an be clicked directly one by one
        /// </summary>
        public string[] Pages
        {
            get { return pages_; }
            set
            {
                pages_=value;
                // Setting Pages also resets the current page to 0 when the count changes.
                UpdateLayout();
            }
        }
        private uint currentPage_;
        /// <summary>
        /// Change the current page 
        /// </summary>
        public uint CurrentPage
        {
            get { return currentPage_; }
            set
            {
                // There is no range check and no ShowPage event here, only a repaint.
                currentPage_ = value;
                Invalidate();
            }
        }
        #endregion Properties

        private PageButton next_ = new PageButton();
        private PageButton prev_ = new PageButton();
        private int hover_ = 0;
        private PageButton[] buttons_;

        private string[] pages_ = {"one", "two", "three"};
        
        /// <summary>
        /// Initialize a new instance of the CarouselControlPanel class.
        /// </summary>
        public CarouselControlPanel()
        {
            DoubleBuffered = true;
            // These are placeholder names until Pages is assigned.
            Pages = pages_;
            currentPage_ = 0;
        }
        /// <summary>
        /// Recalculate layout if control has been resized
        /// </summary>
        /// <param name="e"></param>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize (e);
            UpdateLayout();
        }
        /// <summary>
        /// Recalculate layout if content or size have changed
        /// </summary>
        public void UpdateLayout()
        {
            // The array is replaced only when the page count changes, and the current page then
            // resets to 0. Otherwise the existing buttons are reused and renamed.
            if(buttons_== null || buttons_.Length != pages_.Length)
            {
                buttons_ = new PageButton[pages_.Length];
                currentPage_ = 0;
            }

            int num = pages_.Length;
            int w = Width;

            // calculate size and position of page buttons          
            int totalWidthButtons = num*buttonSize+(num-1)*buttonSpacing;
            // For example, 3 pages in a width of 372 give a total of 3*11+2*6 = 45, so the first
            // button starts at 163.5 with a stride of 17. With no pages the total is -6 and the
            // loop does nothing.
            float x = (w-totalWidthButtons)*0.5f; // to center buttons
            
            for(int i=0; i<num; ++i)
            {
                if(buttons_[i]==null) buttons_[i]=new PageButton();
                    
                buttons_[i].name = pages_[i];
                buttons_[i].bounds = RectangleF.FromLTRB(x, padding, x+buttonSize, padding+buttonSize);
                x+=buttonSize+buttonSpacing;
            }

            // calculate position of lateral buttons
            int border = buttonSize;
            int xoff =(Width-border-buttonSpacing)/2;
            xoff-= (int)((totalWidthButtons+buttonSize)*0.75f);
            int yoff = padding;
            // Big buttons are squares of the height minus padding, flush with the edges. For
            // example, with Height 36 and Width 372, prev is (3,3)-(33,33) and next is
            // (339,3)-(369,33).
            if(bigEdgyButtons_)
            {
                xoff=0;
                border=Height-2*yoff;
            }

            next_.bounds = RectangleF.FromLTRB(w-yoff-border-xoff, yoff, 
                                              w-yoff-xoff, yoff+border);
            next_.name = Carousel.tr("Next step");
            xoff += yoff;
            prev_.bounds = RectangleF.FromLTRB(xoff, yoff, border+xoff, yoff+border);
            prev_.name = Carousel.tr("Previous step");

            Invalidate();
        }
        #region Painting
        /// <summary>
        /// Repaint the control
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.HighQuality;
            
            // draw page buttons in control
            int c = buttons_.Length;
            for(int i = 0; i<c; ++i)
            {
                // Labels are 1-based. The active page is filled SlateGray with WhiteSmoke text.
                DrawButton(g, ref buttons_[i], (i+1).ToString(), i==currentPage_);
            }

            // draw previous and next button
            if(showDirectionButtons_)
            {
                // The arrows are hidden on the first and last page. OnMouseMove uses the same
                // conditions, so a hidden arrow never gets hover.
                if(currentPage_ > 0) DrawButton(g, ref prev_, "◀", false);
                if(currentPage_ < buttons_.Length-1) DrawButton(g, ref next_, "▶", false);
            }
        }
        private void DrawButton(Graphics g, ref PageButton button, string text, bool active)
        {
            Font font = new Font(FontFamily.GenericSansSerif, fontSize, FontStyle.Regular, GraphicsUnit.Pixel);
            Brush buttonBrush = Brushes.WhiteSmoke;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            
            g.FillRectangle((!active)?((button.hover)?(Brushes.DarkGray):(buttonBrush)):(Brushes.SlateGray), button.bounds);
            g.DrawRectangle(Pens.LightSlateGray, (int)button.bounds.X, (int)button.bounds.Y
                                                ,(int)button.bounds.Width,(int)button.bounds.Height);
            
            float x;
            float y;
            SizeF size;
            bool drawn=false;
            if(!string.IsNullOrEmpty(text))
            {
                float h = button.bounds.Height;
                float w = button.bounds.Width;
                x = button.bounds.Left;
                y = button.bounds.Top;
                
                // The arrow is chosen by reference identity with next_ or prev_, not by text. The
                // text only needs to be non-empty.
                if(button==next_)
                {
                    // For a 30 px button the triangle is 15x15, starting 9 px right and 7.5 px
                    // down from the corner.
                    h*=0.5f;
                    w*=0.5f;
                    x+=0.6f*w;
                    y+=0.5f*h;
                    PointF[] pts = {new PointF(x,     y),
                                    new PointF(x,     y+h),
                                    new PointF(x+w, y+h*0.5f)};
                    g.FillPolygon((!active)?(Brushes.LightSlateGray):(buttonBrush), pts);
                    drawn=true;
                }
                else if(button==prev_)
                {
                    h*=0.5f;
                    w*=0.5f;
                    x+=0.4f*w;
                    y+=0.5f*h;
                    PointF[] pts = {new PointF(x+w, y),
                                    new PointF(x+w, y+h),
                                    new PointF(x,   y+h*0.5f)};
                    g.FillPolygon((!active)?(Brushes.LightSlateGray):(buttonBrush), pts);
                    drawn=true;
                }
                else
                {
    	            x=button.bounds.Left+0.5f*w;
                    y=button.bounds.Top+0.5f*h;
                
                    size = g.MeasureString(text, font);
                    g.DrawString(text, font, (!active)?(Brushes.LightSlateGray):(buttonBrush), x-size.Width*0.5f+.5f, y-size.Height*0.5f+1.0f);
                }
            }
            // when navigation is allowed, mouse direct to a page without animation, show page title
            if(drawn || allowDirectNavigation_)
            {
                // draw page title
                if((active && hover_==0) || button.hover)
                {
                    // A title is drawn only for the arrows, or for page buttons when direct
                    // navigation is allowed. It shows for the hovered button, or for the active
                    // page when nothing is hovered.
                    font = SystemFonts.DefaultFont;
            
                    x = Width*0.5f;
                    // The title's top is at Height-17, for example 19 in a 36 px panel.
                    y = Height-2*padding-fontSize-padding;
                    size = g.MeasureString(button.name, font);
                    g.DrawString(button.name, font, Brushes.LightSlateGray, x-size.Width*0.5f, y);
                }
            }
        }

        #endregion Painting

        #region Mouse Handling
        /// <summary>
        /// Update mouse cursor position for graphical mouse over control visualization
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove (e);
            // hover_ counts the buttons under the cursor and is reset on each move. Page buttons
            // are hit-tested only when direct navigation is allowed.
            hover_=0;
            int num = buttons_.Length;
            if(allowDirectNavigation_)
            {
                for(int i=0; i<num; ++i)
                {
                    buttons_[i].hover = buttons_[i].bounds.Contains(e.Location);
                    if(buttons_[i].hover)++hover_;
                }
            }
            if(showDirectionButtons_)
            {
                if(currentPage_ > 0)
                {
                    prev_.hover=prev_.bounds.Contains(e.Location);
                    if(prev_.hover) ++hover_;
                }
                else
                    prev_.hover = false;
                if(currentPage_ < num-1)
                {
                    next_.hover=next_.bounds.Contains(e.Location);
                    if(next_.hover) ++hover_;
                }
                else
                   next_.hover = false;
            }

            Invalidate();
        }
        /// <summary>
        /// Finally fire an event to display the new page
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick (e);

            int num = buttons_.Length;
            
            if(allowDirectNavigation_)
            {
                for(uint i=0; i<num; ++i)
                {
                    if(buttons_[i].hover)
                    {
                        // currentPage_ changes before ShowPage fires. The Carousel clamps the
                        // index and then writes CurrentPage back.
                        if(currentPage_!=i)
                        {
                            currentPage_ = i;
                            if(ShowPage!=null) ShowPage((int)i, buttons_[i].name);
                        }                    
                    }
                }
            }
            if(next_.hover)
            {
                // The range check keeps the index valid even if the hover flag was set by an
                // earlier move.
                if(currentPage_ < num-1)
                {
                    ++currentPage_;
                    // The page name is passed along, but the Carousel's handler ignores it.
                    if(ShowPage!=null) ShowPage((int)currentPage_, buttons_[currentPage_].name);
                }
            }
            if(prev_.hover)
            {
                if(currentPage_ > 0)
                {
                    --currentPage_;
                    if(ShowPage!=null) ShowPage((int)currentPage_, buttons_[currentPage_].name);
                }
            }

            Invalidate();
        }
        #endregion Mouse Handling
    }
}
