/*
 * Pairs an ErrorEntry with an integer position.
 */
namespace Ixdalin.ST.SystemsDesigner.Foundation.Imp
{
    internal class ErrorEntryWithPosition
    {
        public ErrorEntry Error
        {
            get; set;
        }

        public int Position
        {
            get; set;
        }
    }
}
