/*
 * A flags enum in which Tree is 1 and Constraint is 2, so Tree | Constraint is 3, and None is 0.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    using System;

    [Flags]
    public enum InterfaceTypes
    {
        None = 0,

        Tree = 1,
        Constraint = 2
    }
}
