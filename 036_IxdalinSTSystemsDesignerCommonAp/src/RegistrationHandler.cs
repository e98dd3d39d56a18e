/*
 * Runs the registration check at startup while a popup shows the registration service's view
 * model.
 */
using Ixdalin.ST.SystemsDesigner.Common.UI;
using Ixdalin.ST.SystemsDesigner.Foundation;
using System.Threading.Tasks;
using System.Windows;
using Ixdalin.ST.SystemsDesigner.Common.Registration;

namespace Ixdalin.ST.SystemsDesigner.Common.Application.UI
{
    public class RegistrationHandler : IStartupChecker
    {
        private IRegistrationService _regService;
        private IPopupManager _popupManager; 
        public RegistrationHandler(IPopupManager popupManager, IRegistrationService registrationService)
        {
            this._popupManager = popupManager;
            this._regService = registrationService;
        }
       
        /// <summary>
        /// Shows the popup before awaiting the status check, so the view model is visible while the
        /// check runs. Closes the popup afterwards and returns the service's result unchanged.
        /// </summary>
        public async Task<bool> Check()
        {
            var viewModel = this._regService.ViewModel;
            var popup = this._popupManager.Show(viewModel);
            var result = await this._regService.CheckRegistrationStatus();
            popup.Close();

            return result;
        }
    }
}
