/*
 * Raised when a measured item is taller than the usable page height. Its message is the resource
 * text formatted with the item, the page width and the page height.
 */
using System;
using System.Windows;
using Ixdalin.ST.SystemsDesigner.Common.Output.UI.TextResources;

namespace Ixdalin.ST.SystemsDesigner.Common.Output.UI.DrawingExport;

[Serializable]
public class PaginatorItemTooBigException: Exception
{
    public PaginatorItemTooBigException(object item, Size pageSize)
        : base(string.Format(Resources.PaginatorItemTooBigException, item, pageSize.Width, pageSize.Height))
    {
    }
}
