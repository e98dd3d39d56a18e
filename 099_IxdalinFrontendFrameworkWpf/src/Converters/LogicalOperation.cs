/*
 * Names two logical operations, with And valued 0 and Or valued 1.
 */
# nullable disable

namespace Ixdalin.Frontend.Framework.Wpf.Converters
{
    public enum LogicalOperation
    {
        And,
        Or
    }
}
