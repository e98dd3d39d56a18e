/*
 * Shows one page at a time from an ICarouselPageProvider in a content panel, with a HelpPanel
 * above it and a CarouselControlPanel strip below it. Every navigation request goes through
 * OnChangePage: the CurrentPage setter, the strip's ShowPage event, the Previous/Next button
 * clicks and each page's Action event. OnChangePage clamps the index, swaps the shown control,
 * updates the help text, syncs the strip and raises PageChanged. InitCarousel must run first,
 * because until provider_ is set every page change does nothing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Ixdalin.SelfCalibration.Utilities;

namespace Ixdalin.SelfCalibration.Controls
{	
    /// <summary>
    /// A Carousel control that shows the next page
    /// </summary>
    public class Carousel : UserControl
    {
        /// <summary>
        /// Notifies the listener that the page changed
        /// </summary>
        /// <param name="page"></param>
        public delegate void OnPageChangedHandler(uint page);
        /// <summary>
        /// Gets called when the page changes
        /// </summary>
        public event OnPageChangedHandler PageChanged;
        /// <summary>
        /// Looks up text in the "WizardControl" translation context; CarouselControlPanel uses it
        /// for its direction button labels.
        /// </summary>
        internal static string tr(string text)
        {
            return Translator.Translate("WizardControl", text);
        }
        
        private ICarouselPageProvider provider_ = null;
        /// <summary>
        /// current page
        /// </summary>
        public uint CurrentPage
        {
            get { return (uint)currentPage_; }
            set
            {
                // The setter wraps the change in a delegate so it can run on the UI thread; the
                // value is still clamped by OnChangePage, so with 5 pages setting 9 shows page 4.
                EventHandler call = delegate(object a, EventArgs b)
                    {
                         // the last parameter is not used here
                        OnChangePage((int)value, null);
                    };
                    
                // Invoke needs a window handle, so before the handle exists the delegate is called
                // directly on the current thread.
                if(IsHandleCreated) Invoke(call);
                else call(null, EventArgs.Empty);
            }
        }
        private CarouselControlPanel controlPanel_ = null;
        private int currentPage_ = 0;
        
        private SplitterPanel panel1_;
        private SplitterPanel panel2_;

        private System.ComponentModel.IContainer components = null;
        private SplitContainer mainSplitter_;
        private Button prevBtn_;
        private Button nextBtn_;
        private Panel contentPnl_;
        private SplitContainer helpSplitter_;
        private HelpPanel help_;

        /// <summary>
        /// allow directo navigation without passing the other pages
        /// </summary>
        public bool AllowDirectNavigation
        {
            // Forwards to the strip, which is created in the constructor, so this property must
            // not be used before construction finishes.
            get { return controlPanel_.AllowDirectNavigation; }
            set { controlPanel_.AllowDirectNavigation = value; }
        }
        /// <inheritdoc/>
        public Carousel()
        {
            InitializeComponent();
            DoubleBuffered = true;

            // pass panels into variables for easier access
            provider_ = null;
            panel1_ = mainSplitter_.Panel1;
            panel2_ = mainSplitter_.Panel2;
            
            // boot configuration
            mainSplitter_.FixedPanel = FixedPanel.Panel2;
            panel1_.BackColor = SystemColors.Control;
            panel2_.BackColor = SystemColors.Control;
            // Sizes the lower panel to the strip's default height (4 × padding + button size +
            // default font height). FixedPanel.Panel2 then keeps that height when the control is
            // resized.
            mainSplitter_.SplitterDistance = mainSplitter_.Height - CarouselControlPanel.GetDefaultHeight();
            
            // create the control panel
            controlPanel_ = new CarouselControlPanel();
            
            panel2_.Controls.Clear();
            bool phone = true;
            if(phone)
            {
                controlPanel_.ShowDirectionButtons=true;
            }
            else
            {
                controlPanel_.ShowDirectionButtons=false;
                panel1_.Controls.Add(nextBtn_);
                panel1_.Controls.Add(prevBtn_);
            }
            
            panel1_.Controls.Add(contentPnl_);
            
            controlPanel_.Dock = DockStyle.Fill;
            // Page clicks in the strip are routed into OnChangePage; the page name argument is not
            // used there.
            controlPanel_.ShowPage += new CarouselControlPanel.ShowPageHandler(OnChangePage);
            
            panel2_.Controls.Add(controlPanel_); 

            Resize += new EventHandler(OnResize);
        }

        private void OnResize(object sender, EventArgs e)
        {
            // Centering is applied only when exactly one undocked child is shown. For a 372 px
            // wide panel and a 200 px wide page, x = (372 − 200) × 0.5 = 86.
            if(contentPnl_.Controls.Count == 1)
            {
                // center the content
                Control ctrl = contentPnl_.Controls[0]; 
                if(ctrl.Dock == DockStyle.None)
                {
                    float x = (contentPnl_.Width - ctrl.Width)*0.5f;
                    float y = (contentPnl_.Height - ctrl.Height)*0.5f;
                    ctrl.Location = new System.Drawing.Point((int)x, (int)y);
                }
            }
        }

        /// <summary>
        /// Does nothing while no provider is set. Otherwise indexes at or below 0 become 0 and
        /// indexes at or above the last page become the last page; for example, with 5 pages an
        /// index of 7 becomes 4.
        /// </summary>
        private void OnChangePage(int idx, string page)
        {
            if(provider_!=null)
            {
                int num = provider_.NumberOfPages;
                
                if(idx<=0)
                {
                    idx=0;
                    // disable prev button
                    prevBtn_.Visible = false;
                }
                else
                    if(idx>=num-1)
                {
                    idx=num-1;
                    // disable next button
                    nextBtn_.Visible = false;
                }
                else
                {
                    // enable prev and next button
                    prevBtn_.Visible = true;
                    nextBtn_.Visible = true;
                }
                // Layout is suspended while the content is swapped, so no layout pass runs with
                // the old page removed and the new one not yet added.
                mainSplitter_.SuspendLayout();
                currentPage_=idx;
                
                // Controls.Clear removes the previous page without disposing it, so the provider's
                // controls can be shown again later.
                contentPnl_.Controls.Clear();
                
                ICarouselPage cpage = provider_.GetControl(idx);
                var c = cpage.Control;
                contentPnl_.Controls.Add(c);
                
                help_.SetHelpText(cpage.Name, cpage.HelpText);
                
                mainSplitter_.ResumeLayout();
                
                // Keeps the strip's highlight in step with the clamped index; its setter repaints
                // it.
                controlPanel_.CurrentPage = (uint)idx;
                // Raised after the new page is in place and carries the clamped index.
                if (PageChanged!=null) PageChanged(CurrentPage);
                // Re-centers the newly added page right away, without waiting for a resize.
                OnResize(this, null);
            }
        }                
        private void prevBtn__Click(object sender, EventArgs e)
        {
            // Steps relative to the current page; an out-of-range result is clamped by
            // OnChangePage.
            OnChangePage(currentPage_-1, null);
        }
        private void nextBtn__Click(object sender, EventArgs e)
        {
            OnChangePage(currentPage_+1, null);
        }

        /// <summary>
        /// Initialize the carousel control with pages.
        /// </summary>
        /// <param name="p">The page provider.</param>
        public void InitCarousel(ICarouselPageProvider p)
        {
            // Stores the provider, collects each page's name for the strip and subscribes to each
            // page's Action event; each call adds one more subscription per page.
            provider_ = p;
            int num = p.NumberOfPages;
            string[] pages_= new string[num];
            // inform control panel about the pages available
            for(int i=0; i<num; ++i)
            {
                ICarouselPage ctrl = p.GetControl(i);
                pages_[i] =  ctrl.Name; 
                ctrl.Action += new CarouselCommand.ActionHandler(OnPageAction);
            }
            // The Pages setter rebuilds the strip's button layout from these names.
            controlPanel_.Pages = pages_;
            
            // start the application a page 0
            OnChangePage(0, null);
        }

        /// <summary>
        /// Recomputes the strip layout and returns to the first page.
        /// </summary>
        public void RefreshLayout()
        {
            controlPanel_.UpdateLayout();
            // at this moment the width of the control panel 
            // makes senso, not befor at the first display operation
            OnChangePage(0, null);
        }
        /// <summary>
        /// Check if the action is called from a control of the carousel control.
        /// </summary>
        /// <param name="sender">Sender of the message.</param>
        /// <param name="action">Action to be excecuted.</param>
        private void OnPageAction(ICarouselPage sender, CarouselCommand action)
        {
            // Runs on the UI thread through Invoke, so pages may raise Action from any thread once
            // the handle exists.
            EventHandler call = delegate(object a, EventArgs b)
                {
                    switch(action.Command)
                    {
                        // Parameter is unboxed with an (int) cast, so it must be a boxed int; for
                        // example, current page 2 with parameter −1 shows page 1.
                        case CarouselCommand.CarouselActionCommand.GotoPageRelative:
                            // goto next or previous pages
                            OnChangePage(currentPage_+(int)action.Parameter, null);
                            break;
                        case CarouselCommand.CarouselActionCommand.GotoPageAbsolute:
                            // Parameter is treated as the target page index and clamped by
                            // OnChangePage.
                            OnChangePage((int)action.Parameter, null);
                            break;
                        default:
                            break;
                    }
                };
            Invoke(call);
        }

        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; base.Dispose handles the child
            // controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainSplitter_ = new System.Windows.Forms.SplitContainer();
            this.contentPnl_ = new System.Windows.Forms.Panel();
            this.nextBtn_ = new System.Windows.Forms.Button();
            this.prevBtn_ = new System.Windows.Forms.Button();
            this.helpSplitter_ = new System.Windows.Forms.SplitContainer();
            this.help_ = new HelpPanel();
            this.mainSplitter_.Panel1.SuspendLayout();
            this.mainSplitter_.SuspendLayout();
            this.contentPnl_.SuspendLayout();
            this.helpSplitter_.Panel1.SuspendLayout();
            this.helpSplitter_.Panel2.SuspendLayout();
            this.helpSplitter_.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainSplitter_
            // 
            this.mainSplitter_.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainSplitter_.IsSplitterFixed = true;
            this.mainSplitter_.Location = new System.Drawing.Point(0, 0);
            this.mainSplitter_.Name = "mainSplitter_";
            this.mainSplitter_.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.mainSplitter_.Panel1.Controls.Add(this.contentPnl_);
            this.mainSplitter_.Size = new System.Drawing.Size(372, 140);
            this.mainSplitter_.SplitterDistance = 112;
            this.mainSplitter_.SplitterWidth = 1;
            this.mainSplitter_.TabIndex = 0;
            // 
            // contentPnl_
            // 
            this.contentPnl_.Controls.Add(this.nextBtn_);
            this.contentPnl_.Controls.Add(this.prevBtn_);
            this.contentPnl_.Dock = System.Windows.Forms.DockStyle.Fill;
            this.contentPnl_.Location = new System.Drawing.Point(0, 0);
            this.contentPnl_.Name = "contentPnl_";
            this.contentPnl_.Size = new System.Drawing.Size(372, 112);
            this.contentPnl_.TabIndex = 2;
            // 
            // nextBtn_
            // 
            this.nextBtn_.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.nextBtn_.AutoSize = true;
            this.nextBtn_.FlatAppearance.BorderSize = 0;
            this.nextBtn_.Location = new System.Drawing.Point(294, 112);
            this.nextBtn_.Name = "nextBtn_";
            this.nextBtn_.Size = new System.Drawing.Size(75, 23);
            this.nextBtn_.TabIndex = 0;
            this.nextBtn_.Text = "Next";
            this.nextBtn_.Click += new System.EventHandler(this.nextBtn__Click);
            // 
            // prevBtn_
            // 
            this.prevBtn_.AutoSize = true;
            this.prevBtn_.FlatAppearance.BorderSize = 0;
            this.prevBtn_.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.prevBtn_.Location = new System.Drawing.Point(3, 112);
            this.prevBtn_.Name = "prevBtn_";
            this.prevBtn_.Size = new System.Drawing.Size(75, 23);
            this.prevBtn_.TabIndex = 1;
            this.prevBtn_.Text = "Previous";
            this.prevBtn_.Click += new System.EventHandler(this.prevBtn__Click);
            // 
            // helpSplitter_
            // 
            this.helpSplitter_.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpSplitter_.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.helpSplitter_.IsSplitterFixed = true;
            this.helpSplitter_.Location = new System.Drawing.Point(0, 0);
            this.helpSplitter_.Name = "helpSplitter_";
            this.helpSplitter_.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.helpSplitter_.Panel1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.helpSplitter_.Panel1.Controls.Add(this.help_);
            this.helpSplitter_.Panel2.Controls.Add(this.mainSplitter_);
            this.helpSplitter_.Size = new System.Drawing.Size(372, 251);
            this.helpSplitter_.SplitterDistance = 110;
            this.helpSplitter_.SplitterWidth = 1;
            this.helpSplitter_.TabIndex = 1;
            // 
            // help_
            // 
            this.help_.AutoSize = true;
            this.help_.Dock = System.Windows.Forms.DockStyle.Fill;
            this.help_.Location = new System.Drawing.Point(0, 0);
            this.help_.Name = "help_";
            this.help_.Offset = new System.Drawing.Point(5, 5);
            this.help_.Size = new System.Drawing.Size(372, 110);
            this.help_.TabIndex = 1;
            // 
            // Carousel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.helpSplitter_);
            this.Name = "Carousel";
            this.Size = new System.Drawing.Size(372, 251);
            this.mainSplitter_.Panel1.ResumeLayout(false);
            this.mainSplitter_.ResumeLayout(false);
            this.contentPnl_.ResumeLayout(false);
            this.contentPnl_.PerformLayout();
            this.helpSplitter_.Panel1.ResumeLayout(false);
            this.helpSplitter_.Panel1.PerformLayout();
            this.helpSplitter_.Panel2.ResumeLayout(false);
            this.helpSplitter_.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
