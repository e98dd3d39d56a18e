/*
 * Lays out a vertical stack of panels inside a scrollable host. ScrollableSideBarView creates one
 * SideBar as its child and calls SideBar.UpdateLayout on every resize. UpdateLayout sizes each
 * SideBarItem from its minimum height, preferred height and dragged height, then gives away unused
 * room or shrinks items to fit the host, and assigns each item its rectangle through OnUpdateSize.
 * A mouse press inside an item forwards the click, where a header click toggles collapse and
 * re-layouts through CollapsedChanged. A press in the gap below an item starts a drag that resizes
 * that item: a reversible line follows the pointer, and the result is stored in tmp_userHeight on
 * mouse up. The tmp_ fields are scratch state that SideBar writes during layout and dragging.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace Ixdalin.SelfCalibration.Controls
{
public abstract class SideBarItem
{
	/*
	  by the SideBar:
	 */	
	internal int tmp_size;
	/// <summary>
	/// Height this item can still give up when the sidebar overflows: ProvideTotalHeight minus the
	/// minimum when the item asks for more than its minimum, otherwise 0.
	/// </summary>
	internal int tmp_overwrite;
	/// <summary>
	/// Extra height added by dragging. It is kept while the item is fixed or collapsed, so it
	/// returns once the item is free-sized again, and mouse up clamps it at 0.
	/// </summary>
	internal int tmp_userHeight;
	/// <summary>
	/// Rectangle from the last layout, in SideBar coordinates, and used for hit testing and drag
	/// measurement.
	/// </summary>
	internal Rectangle tmp_rect;
	
	public abstract void Paint( Graphics graphics );
	public abstract int ProvideMinimumHeight();
  /**
   * update the size
   * return height of panel
   * */
	public abstract int OnUpdateSize( Rectangle clientRect );

	/// <summary>
	/// Preferred height plus the dragged height, which counts only for free-sized items, and never
	/// below the minimum. Example: minimum 21, total 21, user height 40, not fixed gives 61; the
	/// same item when collapsed gives 21.
	/// </summary>
	internal int GetTtlHeight()
  {
    int height = ProvideTotalHeight();
    if (!IsFixedSize())
    {
      height += tmp_userHeight;
    }
    return Math.Max(height, ProvideMinimumHeight());
	}

  /// <summary>
  /// By default the preferred height equals the minimum, so such an item has nothing to give up
  /// when space is short.
  /// </summary>
  public virtual int ProvideTotalHeight() { return ProvideMinimumHeight(); }
  public virtual void Clicked(Point mouse) { }
  public virtual bool IsFixedSize() { return false; }
}

public class SidebarControlContainer: SideBarItem
{
  private object tag_;
  private string heading_;
  private Image icon_;
  /// <summary>
  /// Control height captured at construction. OnUpdateSize later changes the control's Size, but
  /// the expanded minimum height is still based on this value.
  /// </summary>
  private int ctrlHeight_;
  private bool collapsed_;
  private bool fix_;
  private Rectangle clientRect_;
  /// <summary>
  /// Height of the clickable header strip at the top of the item; the child control is placed below
  /// it.
  /// </summary>
  private int headerSize_ = 21;
  private Control control_;
  public object Tag
  {
    get { return tag_; }
    set { tag_ = value; }
  }
  public string Heading
  {
    get { return heading_; }
    set { heading_ = value; }
  }
  public Image Image
  {
    get { return icon_; }
    set { icon_ = value; }
  }
  /// <summary>
  /// CollapsedChanged is raised only when the value actually changes, so setting the same value
  /// does not cause a relayout.
  /// </summary>
  public bool Collapsed
  {
    get { return collapsed_; }
    set
    {
      if (value != collapsed_) {
        collapsed_ = value;
        if (CollapsedChanged != null)
        {
          CollapsedChanged(this, EventArgs.Empty);
        }
      }
    }
  }
  public Control Control { get { return control_; } }

  public SidebarControlContainer(Control c, string label)
  {
    control_ = c;
    ctrlHeight_ = c.Height;
    heading_ = label;
    // Without docking, the Location and Size assigned in OnUpdateSize are not overridden by the
    // parent's dock layout.
    control_.Dock = DockStyle.None;
  }
  public override void Clicked(Point mouse)
  {
    // Only a click strictly inside the header strip toggles collapse; clicks on the control area
    // or the exact top edge are ignored.
    if (mouse.Y > clientRect_.Top && mouse.Y < clientRect_.Top + headerSize_) {
      Collapsed = !Collapsed;
    }
  }

  /// <summary>
  /// Fills the whole item rectangle, but the child control is a separate window drawn over the
  /// body, so only the header strip stays visible. A 14x14 icon is drawn at a 3 px inset, and the
  /// heading is drawn after that icon's slot even when there is no icon.
  /// </summary>
  public override void Paint(Graphics graphics)
  {
    // Draw header.
    graphics.FillRectangle(collapsed_ ? Brushes.LightGray : Brushes.SlateGray, clientRect_);
    PointF at = clientRect_.Location;
    at.X += 3;
    at.Y += 3;
    if (icon_ != null) {
      graphics.DrawImage(icon_, at.X, at.Y, 14, 14);
    }
    if (heading_ != null) {
      graphics.DrawString(heading_, SystemFonts.DefaultFont, Brushes.White, at.X + 3 + 14, at.Y);
    }
  }

  /// <summary>
  /// A fixed item is excluded from the dragged-height adjustment and from receiving free space.
  /// </summary>
  public void SetFixed(bool fix)
  {
    fix_ = fix;
  }

  /// <summary>
  /// Example: a rectangle at (1,1) of size 200x150 places the control at (3,22) with size 196x127,
  /// which leaves the header plus a 2 px border. The full rectangle height is returned.
  /// </summary>
  public override int OnUpdateSize(Rectangle clientRect)
  {
    clientRect_ = clientRect;

    // Update size of child window.
    Point loc = clientRect.Location;
    Size size = clientRect.Size;
    loc.X += 2;
    loc.Y += headerSize_;
    size.Height -= headerSize_ + 2;
    size.Width -= 4;
    control_.Location = loc;
    control_.Size = size;

    return clientRect.Height;
  }
  /// <summary>
  /// Collapsed items take only the header height; expanded items take the header plus the control
  /// height captured at construction.
  /// </summary>
  public override int ProvideMinimumHeight()
  {
    if (collapsed_)
    {
      return headerSize_;
    }
    return headerSize_ + ctrlHeight_;
  }
  /// <summary>
  /// Equal to the minimum, so tmp_overwrite is 0 for containers. Height beyond the minimum comes
  /// from tmp_userHeight or from distributed free space.
  /// </summary>
  public override int ProvideTotalHeight()
  {
    return ProvideMinimumHeight();
  }
  /// <summary>
  /// Collapsed counts as fixed, so a collapsed item neither grows with free space nor accepts drag
  /// resizing.
  /// </summary>
  public override bool IsFixedSize()
  {
    return collapsed_ || fix_;
  }

  public void UpdateHeaderSize()
  {
  }

  /// <summary>
  /// Public delegate field; SideBar.AddControl subscribes it so that collapsing re-runs the layout.
  /// </summary>
  public EventHandler CollapsedChanged;
}


public class ScrollableSideBarView : ScrollableControl
{
  private SideBar m_SideBarView = null;
  /// <summary>
  /// Last scroll offsets reported through OnScroll, which VScrollPosition reads back.
  /// </summary>
  private Point scrollPos_;
  public int VScrollPosition 
  { 
    get {return scrollPos_.Y;} 
    // Setting the vertical offset keeps the recorded horizontal offset.
    set {AutoScrollPosition = new Point(scrollPos_.X, value);} 
  }
  /// <summary>
  /// True while this control's own BackColor is Transparent; only then does SetParentColor copy an
  /// ancestor's colour.
  /// </summary>
  private bool transparent_ = true;

  public ScrollableSideBarView()
  {
    this.AutoScroll = true;
    m_SideBarView = new SideBar(this);
    // Free space goes to the bottom-most free-sized item instead of being split.
    m_SideBarView.DistributeFreeSpace = SideBar.FreeSpaceDistributionStyle.BOTTOM;
    SetStyle(ControlStyles.SupportsTransparentBackColor, true);
    BackColor = Color.Transparent;
  }
  protected override void OnScroll(ScrollEventArgs se)
  {
    base.OnScroll(se);
    if (se.ScrollOrientation == ScrollOrientation.VerticalScroll) 
    {
      scrollPos_.Y = se.NewValue;
    }
    else
    {
      scrollPos_.X = se.NewValue;
    }
  }
  protected override void OnBackColorChanged(EventArgs e)
  {
    base.OnBackColorChanged(e);
    transparent_ = BackColor == Color.Transparent;
  }
  protected override void OnParentBackColorChanged(EventArgs e)
  {
    base.OnParentBackColorChanged(e);
    SetParentColor();
  }
  protected override void OnParentChanged(EventArgs e)
  {
    base.OnParentChanged(e);
    SetParentColor();
  }
  protected override void OnCreateControl()
  {
    base.OnCreateControl();
    SetParentColor();
  }
  /// <summary>
  /// Walks up past transparent ancestors and copies the first opaque BackColor it finds. Nothing
  /// changes when every ancestor is transparent or there is no parent.
  /// </summary>
  private void SetParentColor()
  {
    if (transparent_) {
      Control parent = Parent;
      while (parent != null && parent.BackColor == Color.Transparent) {
        parent = parent.Parent;
      }
      if (parent != null) {
        BackColor = parent.BackColor;
      }
    }
  }

  protected override void OnResize(EventArgs eventargs)
  {
    // UpdateLayout reads Parent.Height and Parent.Width, so the sidebar has to be recomputed
    // whenever this host changes size.
    m_SideBarView.UpdateLayout();
    base.OnResize(eventargs);
  }
  public SideBar SideBarView
  {
    get { return m_SideBarView; }
  }
}

public class SideBar : Panel
{
	/// <summary>
	/// Stack is an alias with the same value as NONE.
	/// </summary>
	public enum FreeSpaceDistributionStyle
	{
			EQUAL,		/* distribute free space equally to all free-sized SideBarItems */			
			NONE,			/* fixed-sized SideBarItems */
			BOTTOM,		/* all free space will be left at the bottom */
			Stack = NONE	/* SideBarItems keep their own sizes, stacked from the top */
	};

  private List<SideBarItem> items = new List<SideBarItem>();
  /// <summary>
  /// Vertical gap between items, in pixels. A mouse press inside this gap starts a drag resize of
  /// the item above it.
  /// </summary>
  private int separator = 5;
  /// <summary>
  /// Margin kept around the stack of items on every side.
  /// </summary>
  private int bounds = 1;
  /// <summary>
  /// Item being resized by the current drag, or null when no drag is active.
  /// </summary>
  private SideBarItem selectedItem;
  private int lastMouseY;
  private ScrollableSideBarView parent_;
  /// <summary>
  /// Width taken away from the sidebar when it is taller than its host, so the host's vertical
  /// scrollbar does not cover the items.
  /// </summary>
  private int scrollbarSize = SystemInformation.VerticalScrollBarWidth;
  private FreeSpaceDistributionStyle distributeFreeSpace;
  /// <summary>
  /// Screen Y of the reversible line that is currently drawn, or -1 before the first move of a
  /// drag.
  /// </summary>
  private int lastLinePos = -1;


	
	public FreeSpaceDistributionStyle DistributeFreeSpace 
	{
		set { distributeFreeSpace = value; }
	}
	
	
	public List<SideBarItem> Items 
	{
		get { return items; }
	}

	public int SeparatorHeight 
	{
		get { return separator; }
		set { separator = value; }
	}
	
	public int Inset 
	{
		get { return bounds; }
		set { bounds = value; }
	}

  public SideBar(ScrollableSideBarView parent)
  {
    parent_ = parent;
    // User painting with double buffering; OnPaint draws every item itself.
    SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
    BackColor = Color.Transparent;
    // The sidebar adds itself to the host and starts at the host's size; UpdateLayout sets the
    // real size later.
    parent.Controls.Add(this);
    Height = parent.Height;
    Width = parent.Width;
    MouseUp += SideBarView_MouseUp;
    MouseDown += SideBarView_MouseDown;
    MouseMove += SideBar_MouseMove;
  }

  private void SideBar_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
  {
    if (selectedItem != null)
    {
      // The dragged height is the current user height plus the pointer movement, corrected by how
      // far the displayed height differs from the requested height. Example: user height 0,
      // requested 121, shown 150, pointer moved +10 gives 0 + 10 - (121 - 150) = 39. A negative
      // result shows the No cursor.
      int size = selectedItem.tmp_userHeight + (e.Location.Y - lastMouseY) - (selectedItem.GetTtlHeight() - selectedItem.tmp_rect.Height);
      if (size < 0)
      {
        this.Cursor = Cursors.No;
      }
      else
      {
        this.Cursor = Cursors.HSplit;

        // draw dotted line.
        Point p1 = PointToScreen(new Point(0, 0));
        p1.Y = MousePosition.Y;

        Point p2 = p1;
        p2.X += Width;
        // DrawReversibleLine inverts the screen pixels, so drawing the same line a second time
        // erases it. The line is drawn at the new Y, then the line at the old Y is drawn again to
        // remove it.
        if (lastLinePos != p1.Y)
        {
          System.Windows.Forms.ControlPaint.DrawReversibleLine(p1, p2, Color.Black);
          int tmp = p1.Y; p1.Y = p2.Y = lastLinePos;
          System.Windows.Forms.ControlPaint.DrawReversibleLine(p1, p2, Color.Black);
          lastLinePos = tmp;
        }
        else
        {
          lastLinePos = p1.Y; 
        }
      }
    }
  }
  /// <summary>
  /// A press inside an item forwards the click and never starts a drag. Otherwise, because items
  /// are stacked top-down, the last item whose top is above the pointer is selected, which is the
  /// item directly above the gap. A press below every item selects the last item.
  /// </summary>
  private void SideBarView_MouseDown(object sender, MouseEventArgs e)
  {
    Point pos = e.Location;

    selectedItem = null;
    lastLinePos = -1;
    foreach( SideBarItem item in items )
    {
      if ( item.tmp_rect.Contains( pos ) )
      {
        item.Clicked(e.Location);
        UpdateLayout();
        this.Invalidate();
        selectedItem = null;
        return ;
      }
      if( pos.Y > item.tmp_rect.Y )
      {
        selectedItem = item;
      }
    }
    if( selectedItem != null )
    {
      Cursor = Cursors.HSplit;
      lastMouseY = e.Location.Y;
    }
  }
  private void SideBarView_MouseUp(object sender, MouseEventArgs e)
  {
    if (selectedItem != null)
    {
      Cursor = Cursors.Default;
      if (!selectedItem.IsFixedSize())
      {
        // The same correction as in the mouse move is used, so the committed height matches where
        // the line was shown. Fixed items ignore the drag, although the cursor and line still
        // appeared during it.
        selectedItem.tmp_userHeight += e.Location.Y - lastMouseY - (selectedItem.GetTtlHeight() - selectedItem.tmp_rect.Height);
        if (selectedItem.tmp_userHeight < 0) {
          selectedItem.tmp_userHeight = 0;
        }
      }
      selectedItem = null;
      UpdateLayout();
      Invalidate();
    }
  }
  /// <summary>
  /// Runs in three stages. First it measures each item's requested height; then it fits the stack
  /// to the host by growing or shrinking items; then it places the items top-down. With no items it
  /// returns before any size change.
  /// </summary>
  public void UpdateLayout()
  {
    if( items.Count == 0 )
    {
      return;
    }
    int parentHeight = Parent.Height;
    // This running total includes one separator per item; the extra trailing separator is
    // subtracted later.
    int ttlheight = 2 * bounds; /* Upper + lower margin. */
    int overThreshItems = 0;
    int itemount;

    int lastHeight = 0;
    int lastIndex = 0;
    int index = 0;
    int freesizeItems = 0;
    foreach( SideBarItem item in items ) 
    {
      itemount = item.GetTtlHeight();
      int min = item.ProvideMinimumHeight();
      if( itemount > min ) 
      {
        item.tmp_overwrite = item.ProvideTotalHeight() - min;
        item.tmp_size = itemount;
        overThreshItems++;
      }
      else
      {
        item.tmp_overwrite = 0;
        item.tmp_size = min;
      }
      if (!item.IsFixedSize())
      {
        ++freesizeItems;
      }
      ttlheight += itemount + separator;
      // The strict comparison keeps the first item when several items share the largest height.
      if( itemount > lastHeight )
      {
        lastHeight = itemount;
        lastIndex = index;
      }
      index++;
    }
    /* At this point we have the size of each SidebarItem, the index of the
     * highest SidebarItem, and the total height. */
    int freeSpace = ttlheight - separator - parentHeight;
    if (distributeFreeSpace != FreeSpaceDistributionStyle.NONE 
         && freeSpace < 0 && freesizeItems > 0)
    {
      /* There is free space, and we are allowed to expand the size
       * of the SidebarItems by distributing it on the SideBarItems that are not fixed-size. */
      ttlheight = 2 * bounds;
      if (distributeFreeSpace == FreeSpaceDistributionStyle.EQUAL)
      {
        /* distribute equally to all sideBarItems */
        int splitSpace = freeSpace / freesizeItems;
        foreach (SideBarItem item in items)
        {
          if (!item.IsFixedSize())
          {
            item.tmp_size -= splitSpace;  /* Note: splitSpace is negative, resulting in a larger item.tmp_size. */
          }
          ttlheight += item.tmp_size + separator;
        }
      }
      else
      {
        /* distribute freespace at the end of sidebar */
        for (int i = items.Count - 1; i >= 0; i--) 
        {
          if (!items[i].IsFixedSize())
          {
            items[i].tmp_size -= freeSpace;
            freeSpace = 0;
          }
          ttlheight += items[i].tmp_size + separator;
        }
      }
      ttlheight -= separator; /* No separator at the end. */
      freeSpace = 0;
    }
    else
    {
      int iterations = items.Count;
      /* Shrink the SideBarItems that allow shrinkage by the excess height, taking care
       * that no SidebarItem gets a size smaller than SidebarItem.ProvideMinimumHeight(). */
      while( overThreshItems != 0 && freeSpace > 0 && iterations != 0 )
      {
        iterations--;
        int av = freeSpace / overThreshItems;
        overThreshItems = 0;
        ttlheight = 2 * bounds;
        foreach( SideBarItem item in items ) 
        {
          // The opperation below does smth like reserve space if free space is available.
          // Instead of like : If we have free space, allow one with the preferred size shrink
          // to the minimum height.
          // In example: Drag one title of a view to the top. It should expand all the rest instead
          // of shrinking to the top.
		      if( item.tmp_overwrite > 0 && item.tmp_size > item.ProvideMinimumHeight() )
          {
            if( item.tmp_overwrite >= av ) 
            {
              item.tmp_size -= av;
              item.tmp_overwrite -= av;
              freeSpace -= av;
            } 
            else 
            {
              freeSpace -= item.tmp_overwrite;
              overThreshItems++;
              item.tmp_size = item.ProvideMinimumHeight();
              item.tmp_overwrite = 0;
            }
          }
          if( av < 0 ) 
          {
            item.tmp_size = item.GetTtlHeight();
          }
          ttlheight += item.tmp_size + separator;
        }
      }
      ttlheight -= separator;
      /* If there still is free space, give it to the highest SidebarItem. */
      if( freeSpace < 0 )
      {
        int maxh = items[lastIndex].GetTtlHeight();
        items[lastIndex].tmp_size -= freeSpace;
        if( items[lastIndex].tmp_size > maxh ) 
        {
          items[lastIndex].tmp_size = maxh;
        }
        ttlheight -= freeSpace;
      }
    }

    // The trailing inset is already counted in ttlheight, so only the leading one is removed here.
    Height = ttlheight - bounds;
    if (Height > Parent.Height)
    {
      /* Leave spacing for the vertical scrollbar. */
      Width = Parent.Width - scrollbarSize;
    }
    else
    {
      Width = Parent.Width;
    }
    Rectangle r = new Rectangle(bounds, bounds, Width - 2 * bounds, 0);
    // The vertical scroll offset is saved before AutoScroll is switched off while children move,
    // then restored once AutoScroll is back on, so the view keeps its position across a relayout.
    int vsPos = parent_.VScrollPosition;
    parent_.AutoScroll = false;
    foreach( SideBarItem item in items ) 
    {
      // Items are stacked from the inset, span the width minus both insets, and are separated by
      // the separator height. tmp_rect is the rectangle that later hit tests use.
      r.Height = item.tmp_size;
      item.tmp_rect = r;
      item.OnUpdateSize( r );
      r.Y += r.Height + separator;
    }
    parent_.AutoScroll = true;
    parent_.VScrollPosition = vsPos;
  }
  protected override void OnPaint( PaintEventArgs e )
  {
    Graphics graphics = e.Graphics;
    foreach( SideBarItem item in items ) 
    {
      item.Paint( graphics );
    }
    base.OnPaint( e );
  }

  /// <summary>
  /// Wraps the control, appends it at the bottom, hooks collapse changes to re-layout, and adds the
  /// control as a real child before laying out.
  /// </summary>
  public SidebarControlContainer AddControl(Control control, string label)
  {
    SidebarControlContainer container = new SidebarControlContainer(control, label);
    items.Add(container);
    container.CollapsedChanged += OnCollapsedChanged;
    Controls.Add(control);
    UpdateLayout();
    return container;
  }
  public void ClearControls()
  {
    // Matching items are collected first because removing from items while enumerating it would
    // throw. Items of other SideBarItem types stay in the list, and no relayout is done here.
    List<SidebarControlContainer> removedControls = new List<SidebarControlContainer>();
    foreach (SideBarItem item in items)
    {
      if (item is SidebarControlContainer)
      {
        removedControls.Add(item as SidebarControlContainer);
      }
    }
    foreach (SidebarControlContainer c in removedControls)
    {
      if (c != null)
      {
        Controls.Remove(c.Control);
        items.Remove(c);
      }
    }
    removedControls.Clear();
  }
  private void OnCollapsedChanged(object sender, EventArgs e)
  {
    UpdateLayout();
    Invalidate();
  }
}
}
