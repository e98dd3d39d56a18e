/*
 * Supplies the bundle description by parsing bootstrapper application data through
 * BootstrapperUtil on each GetBundle call.
 */
using Ixdalin.Ace.Bootstrapper.Common.Utils;

namespace Ixdalin.Ace.Bootstrapper.Common.Models
{
    public class DefaultBundleProvider : IBundleProvider
    {
        public Bundle GetBundle()
        {
            return BootstrapperUtil.ParseBootstrapperApplicationData();
        }
    }
}
