namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    using System;

    /// <summary>
    /// The bits combine, so 0b11 means both Portfolio and Designer.
    /// </summary>
    [Flags]
    public enum ProductTypes
    {
        Portfolio = 0b01,
        Designer = 0b10
    }
}
