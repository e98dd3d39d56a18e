/*
 * The grouping column of a projection, whose header text is looked up by key in the service's
 * language; as a command, it tells the service to expand or collapse all groups.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    using System;
    using System.Windows.Input;

    public class ProjectionColumnGrouping : ProjectionColumn, ICommand
    {
        private readonly ILocalizationService _localizationService;

        public ProjectionColumnGrouping(ILocalizationService localizationService)
        {
            this._localizationService = localizationService;
        }

        /// <summary>
        /// The accessors discard handlers, since CanExecute always returns true and there is no
        /// change to announce.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add
            {
            }

            remove
            {
            }
        }

        public override string DisplayName
        {
            get
            {
                return this._localizationService.GetValue(this.Service.LanguageCode, "GroupingColumnName");
            }
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            // The parameter must be a boxed bool; null or any other type throws at the cast.
            this.Service.ExpandAll((bool)parameter);
        }
    }
}
