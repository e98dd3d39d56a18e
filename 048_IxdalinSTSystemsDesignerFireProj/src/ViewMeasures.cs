/*
 * Holds fixed layout data as compile-time constants and static read-only values. It starts with
 * string names for node templates, their image ("Drawing") templates and decorators. It then lists
 * the width and height of each kind of node in its full, drawing and collapsed forms, followed by
 * offsets, decorator extents and a summary width.
 */
using System.Windows;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI;

internal class ViewMeasures
{
    #region Template names

    //  nodes
    public const string SystemTemplateName = "System";

    public const string PanelTemplateName = "PanelSystem";
    public const string LoopTemplateName = "Loop";
    public const string LoopHighPerformanceTemplateName = "LoopHighPerformance";

    public const string CzmTemplateName = "CZM";
    public const string NzmTemplateName = "NZM";
    public const string FpeTemplateName = "FPE5000UGM";
    public const string RmhTemplateName = "RMH";

    public const string ConTemplateName = "4CON";
    /// <summary>
    /// Unlike every other node name in this group, this one has no matching "Drawing" entry among
    /// the image names below.
    /// </summary>
    public const string ConLineTemplateName = "PrimaryLine4CON";
    public const string RhvTemplateName = "RHV";
    public const string FwiTemplateName = "FWI";
    public const string NacTemplateName = "NAC";
    public const string TtyTemplateName = "TTY";
    public const string ElementTemplateName = "Element";
    public const string ElementWithRITemplateName = "ElementWithRI";
    public const string DisabledElementTemplateName = "DisabledElement";

    public const string EmptyModuleTemplateName = "EmptyModule";
    public const string SecondaryProductTreeViewTemplateName = "SecondaryProductTreeView";
    public const string SimpleModuleTemplateName = "SimpleModule";
    public const string RemoteKeypadTemplateName = "RemoteKeypad";
    public const string LicenceKeyTemplateName = "LicenceKey";

    // images
    public const string SystemDrawingTemplateName = "SystemDrawing";
    /// <summary>
    /// Each image value is the matching node value with "Drawing" appended, for example
    /// "PanelSystem" becomes "PanelSystemDrawing".
    /// </summary>
    public const string PanelDrawingTemplateName = "PanelSystemDrawing";
    public const string LoopDrawingTemplateName = "LoopDrawing";
    public const string LoopHighPerformanceDrawingTemplateName = "LoopHighPerformanceDrawing";

    public const string CzmDrawingTemplateName = "CZMDrawing";
    public const string NzmDrawingTemplateName = "NZMDrawing";
    public const string FpeDrawingTemplateName = "FPE5000UGMDrawing";
    public const string RmhDrawingTemplateName = "RMHDrawing";

    public const string ConDrawingTemplateName = "4CONDrawing";
    public const string RhvDrawingTemplateName = "RHVDrawing";
    public const string FwiDrawingTemplateName = "FWIDrawing";
    public const string NacDrawingTemplateName = "NACDrawing";
    public const string TtyDrawingTemplateName = "TTYDrawing";
    public const string ElementDrawingTemplateName = "ElementDrawing";
    public const string DisabledElementDrawingTemplateName = "DisabledElementDrawing";

    public const string EmptyModuleDrawingTemplateName = "EmptyModuleDrawing";
    /// <summary>
    /// The constant's name drops "TreeView", but its value keeps it, so it still matches
    /// SecondaryProductTreeViewTemplateName plus "Drawing".
    /// </summary>
    public const string SecondaryProductDrawingTemplateName = "SecondaryProductTreeViewDrawing";
    public const string SimpleModuleDrawingTemplateName = "SimpleModuleDrawing";
    public const string LicenceKeyDrawingTemplateName = "LicenceKeyDrawing";
    public const string RemoteKeypadDrawingTemplateName = "RemoteKeypadDrawing";
    public const string ElementWithRIDrawingTemplateName = "ElementWithRIDrawing";

    // decorators
    public const string CountDecoratorName = "CountDecorator";
    public const string InputDecoratorName = "InputDecorator";
    public const string OutputDecoratorName = "OutputDecorator";
    public const string InputOutputDecoratorName = "InputOutputDecorator";
    /// <summary>
    /// Unlike the four names above, this and AccessoryDecoratorName have no matching size field in
    /// the region below.
    /// </summary>
    public const string SecondaryProductDecoratorName = "SecondaryProductDecorator";
    public const string AccessoryDecoratorName = "AccessoryDecorator";

    #endregion Template names

    #region Size and positions

    /// <summary>
    /// Size is a struct, so these cannot be const; as static readonly fields they are set once by
    /// the type initializer. ZeroSize equals new Size().
    /// </summary>
    public static readonly Size ZeroSize = new(0, 0);
    /// <summary>
    /// Only the height is non-zero, so SizeHelper.Sum with this shifts height alone: (340,132)
    /// becomes (340,171).
    /// </summary>
    public static readonly Size WiredChildrenOffset = new(0, 39);

    public static readonly Size MinimumPanelModuleSize = new(500, 50);

    public static readonly Size SystemSize = new(600, 58);
    public static readonly Size PanelSize = new(340, 132);
    /// <summary>
    /// Collapsing keeps the panel's width and removes 35 from its height, 132 down to 97.
    /// </summary>
    public static readonly Size PanelCollapsedSize = new(340, 97);
    public static readonly Size PanelHousingOffset = new(0, 70);
    public static readonly Size PanelHousingSize = new(85, 70);
    public static readonly Size LoopSize = new(385, 132);
    /// <summary>
    /// Same height as LoopSize but 31 wider.
    /// </summary>
    public static readonly Size HighPerformanceLoopSize = new(416, 132);
    public static readonly Size NzmSize = new(193, 203);
    public static readonly Size FpeSize = new(115, 203);
    /// <summary>
    /// Same value as NzmSize, but a separate field, so changing one leaves the other as it is.
    /// </summary>
    public static readonly Size CzmSize = new(193, 203);
    public static readonly Size ConSize = new(96, 174);
    /// <summary>
    /// The (50,92) drawing size recurs for FWI and ElementWithRI. (50,64) is the collapsed size of
    /// every node here through TTY.
    /// </summary>
    public static readonly Size ConDrawingSize = new(50, 92);
    public static readonly Size ConCollapsedSize = new(50, 64);
    public static readonly Size FwiSize = new(96, 188);
    public static readonly Size FwiDrawingSize = new(50, 92);
    public static readonly Size FwiCollapsedSize = new(50, 64);
    public static readonly Size ElementWithRISize = new(96, 148);
    public static readonly Size ElementWithRIDrawingSize = new(50, 92);
    public static readonly Size ElementWithRICollapsedSize = new(50, 64);
    public static readonly Size NacSize = new(113, 146);
    public static readonly Size NacDrawingSize = new(64, 86);
    public static readonly Size NacCollapsedSize = new(50, 64);
    public static readonly Size TtySize = new(96, 246);
    /// <summary>
    /// Unlike the other drawing sizes, this one equals the full TtySize.
    /// </summary>
    public static readonly Size TtyDrawingSize = new(96, 246);
    public static readonly Size TtyCollapsedSize = new(50, 64);
    public static readonly Size ElementSize = new(50, 40);
    public static readonly Size EmptyModuleSize = new(100, 50);
    public static readonly Size SecondaryProductSize = new(40, 40);
    /// <summary>
    /// Height only: SizeHelper.AppendVertically(PanelSize, CountDecoratorSize) gives (340,209),
    /// keeping the wider width and adding 77 to the height.
    /// </summary>
    public static readonly Size CountDecoratorSize = new(0, 77);
    /// <summary>
    /// Width only, shared by the input, output and input-output decorators:
    /// SizeHelper.AppendHorizontally(ElementSize, InputDecoratorSize) gives (140,40).
    /// </summary>
    public static readonly Size InputDecoratorSize = new(90, 0);
    public static readonly Size OutputDecoratorSize = new(90, 0);
    public static readonly Size InputOutputDecoratorSize = new(90, 0);
    public static readonly Size ScopedChildrenDecoratorOffset = new(40, 0);
    public static readonly Size SimpleModuleSize = new(300, 115);
    public static readonly Size LicenceKeySize = new(50, 100);
    public static readonly Size RemoteKeypadSize = new(150, 100);
    /// <summary>
    /// A single width rather than a Size, so it can be a const double.
    /// </summary>
    public const double SummaryWidth = 270;

    #endregion Size and positions
}
