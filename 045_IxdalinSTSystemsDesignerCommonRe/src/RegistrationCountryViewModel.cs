/*
 * Country selection step. It builds a single-item list holding a required country selector and
 * preselects the user's stored country when the country list has an entry with that Id. The Next
 * command is enabled only once a country is selected. Running it raises NextRequest with the
 * chosen country's Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Ixdalin.ST.SystemsDesigner.Common.Registration.TextResources;

namespace Ixdalin.ST.SystemsDesigner.Common.Registration
{
    public class RegistrationCountryViewModel : BaseRegistrationViewModel
    {
        private readonly DelegateCommand _nextButton;
        private IDataItem _countryDataItem;

        internal event EventHandler<EventArgs<string>> NextRequest = (c, e) => { };

        public RegistrationCountryViewModel(IUsersDataProvider userData, IFileResourceMappingFactory fileResourceFactory)
            : base(fileResourceFactory)
        {
            // Built first because CountryDataItemValueChanged dereferences _nextButton, and the
            // item may call back as soon as its Value is set below.
            _nextButton = new DelegateCommand(NextButtonExecute, CanNextButtonRequest);
            
            List<SelectableValue> countiesList = PossibleValuesDataProvider.GetCountriesList();
            _countryDataItem = new SelectDataItem(Resources.Country, CountryDataItemValueChanged, countiesList,
                Resources.SelectCountryHint, new EmptyDataValidator(Resources.CountryEmptyError), null);
            // SingleOrDefault yields null when no entry matches the stored country, which leaves
            // the selector empty. It throws if two entries share that Id.
            var selectedCountry = countiesList.SingleOrDefault(c => c.Id == userData.Country);
            if(selectedCountry != null)
            {
                _countryDataItem.Value = selectedCountry;
            }

            DataItems = new List<IDataItem> { _countryDataItem };
        }

        public List<IDataItem> DataItems { get; private set; }

        public ICommand Next
        {
            get { return _nextButton; }
        }

        private void CountryDataItemValueChanged()
        {
            // Passed to the SelectDataItem as its change callback, so each new selection makes the
            // command re-query CanNextButtonRequest.
            _nextButton.RaiseCanExecuteChanged();
        }

        private void NextButtonExecute()
        {
            // The as-cast assumes CanNextButtonRequest has already confirmed the value is a
            // SelectableValue.
            NextRequest.Invoke(this, new EventArgs<string>((_countryDataItem.Value as SelectableValue).Id));
        }

        private bool CanNextButtonRequest()
        {
            // False while nothing is selected or the value is of another type.
            return _countryDataItem.Value is SelectableValue;
        }
    }
}
