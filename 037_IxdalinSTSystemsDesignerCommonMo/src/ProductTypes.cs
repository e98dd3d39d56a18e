/*
 * A flags enum of product kinds, each a distinct bit from 1 up to 1 << 11, which is 2048, so kinds
 * combine with bitwise OR. For example, Block | Hub is 4 + 1024 = 1028. There is no zero member,
 * so default(ProductTypes) matches no named value.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    using System;

    [Flags]
    public enum ProductTypes
    {
        Portfolio = 0b01,
        Designer = 0b10,
        Block = 1 << 2,
        Controller = 1 << 3,
        Generic = 1 << 4,
        HardwareModule = 1 << 5,
        MasterPortProduct = 1 << 6,
        MinorModel = 1 << 7,
        Scope = 1 << 8,
        AccessoryAdapter = 1 << 9,
        Hub = 1 << 10,
        Transponder = 1 << 11
    }
}
