namespace Ixdalin.ST.SystemDesigner.Setup.InstallerUI.Stages
{
    /// <summary>
    /// Actions for wich installer UI is used.
    /// </summary>
    public enum WizardActions
    {
        /// <summary>
        /// Declaration order fixes the underlying values 0 to 4, so reordering members changes
        /// them.
        /// </summary>
        Install,
        Uninstall,
        Repair,
        Upgrade,
        Downgrade
    }
}
