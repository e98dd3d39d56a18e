/*
 * Reports a node's availability status as raw text, as translated text through a try-pattern, or
 * as translated and formatted text.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public interface IAvailabilityStatusProvider
    {
        string GetAvailabilityStatusTranslatedFormatted(Node node);

        bool TryGetAvailabilityStatusTranslated(Node node, out string statusLocalized);

        string GetAvailabilityStatus(Node node);
    }
}
