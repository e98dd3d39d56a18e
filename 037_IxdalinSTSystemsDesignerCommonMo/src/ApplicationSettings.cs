/*
 * Wraps an application settings model with a display name so it can be offered as a user options
 * item; the model is exposed untyped as ContentModel.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    using Ixdalin.ST.SystemsDesigner.Foundation;

    public class ApplicationSettings : IUserOptionsItem
    {
        public ApplicationSettings(ApplicationSettingsModel model, string displayName)
        {
            this.ContentModel = model;
            this.DisplayName = displayName;
        }

        public string DisplayName { get; }

        public object ContentModel { get; }
    }
}
