/*
 * Tests an item's index against optional IsFirst and IsLast conditions, and both conditions must
 * hold.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.UI.Converters
{
    public class IsLastOrFirstItemMultiValueProvider : ItemIndexMultiValueProvider
    {
        public bool? IsFirst { get; set; }

        public bool? IsLast { get; set; }

        protected override object GetResultValue(int index, int count)
        {
            var isFirst = index == 0;
            var isLast = index == count - 1;
            // A null flag matches any index; for example, IsLast true with index 2 and count 3
            // gives true.
            var isFirstResult = !IsFirst.HasValue || IsFirst.Value == isFirst;
            var isLastResult = !IsLast.HasValue || IsLast.Value == isLast;
            return isFirstResult && isLastResult;
        }
    }
}
