namespace Ixdalin.Ace.Bootstrapper.Common.Models
{
    public interface IBundleProvider
    {
        Bundle GetBundle();
    }
}
