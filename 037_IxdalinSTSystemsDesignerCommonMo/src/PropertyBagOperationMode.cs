/*
 * Modes for property bag operations. Normal equals 2, and the default value 0 is DeepSerializable.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public enum PropertyBagOperationMode
    {
        DeepSerializable,

        DeepAll,

        Normal
    }
}
