using System.Collections.Generic;
using System.ComponentModel;
using Ixdalin.Ace.Bootstrapper.Common.Controls;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace Ixdalin.Ace.Bootstrapper.Common.ViewModels
{
    /// <summary>
    /// Base of the wizard pages: the buttons a page shows, the progress bar steps of each setup
    /// kind, and the steps the wizard runs on a page (initialize on entry, validate and commit on
    /// next, roll back on back).
    /// </summary>
    public abstract class InstallerPageBase : INotifyPropertyChanged
    {
        private static readonly string[] CoLocatedSteps = { "Welcome", "Packages", "Setup type", "Prerequisites", "Configuration", "Certificate", "Installation", "Finish" };
        private static readonly string[] DistributedAcsSteps = { "Welcome", "Packages", "Setup type", "Information", "Certificate", "Settings file", "Switch machine", "Finish" };
        private static readonly string[] DistributedMobileAccessSteps = { "Welcome", "Packages", "Setup type", "Switch machine", "Settings file", "Configuration", "Installation", "Finish" };

        public event PropertyChangedEventHandler PropertyChanged;

        protected List<IxdalinProgressBarItem> CoLocated { get; } = ToItems(CoLocatedSteps);

        protected List<IxdalinProgressBarItem> DistributedAcs { get; } = ToItems(DistributedAcsSteps);

        protected List<IxdalinProgressBarItem> DistributedMobileAccess { get; } = ToItems(DistributedMobileAccessSteps);

        public bool IsNextButtonVisible { get; protected set; }

        public bool IsBackButtonVisible { get; protected set; }

        public bool IsCancelButtonVisible { get; protected set; }

        public bool IsCustomButtonVisible { get; protected set; }

        public string CustomButtonText { get; protected set; }

        public virtual void Initialize()
        {
        }

        public virtual bool ValidatePage()
        {
            return true;
        }

        public virtual bool CommitPage()
        {
            return true;
        }

        public virtual bool RollbackPage()
        {
            return true;
        }

        public virtual bool ShouldBeDisplayed(LaunchAction action)
        {
            return true;
        }

        /// <summary>
        /// Runs when the page's custom button is pressed.
        /// </summary>
        public virtual void CustomAction()
        {
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private static List<IxdalinProgressBarItem> ToItems(IEnumerable<string> steps)
        {
            var items = new List<IxdalinProgressBarItem>();
            foreach (var step in steps)
            {
                items.Add(new IxdalinProgressBarItem(step));
            }

            return items;
        }
    }
}
