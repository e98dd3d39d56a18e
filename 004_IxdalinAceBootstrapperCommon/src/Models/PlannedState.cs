namespace Ixdalin.Ace.Bootstrapper.Common.Models
{
    /// <summary>
    /// What the install strategy plans for a package; the order matters, since the default plan
    /// is the highest value among the possible ones.
    /// </summary>
    public enum PlannedState
    {
        Skip,
        Install,
        Update,
        Uninstall
    }
}
