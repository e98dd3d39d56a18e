using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using Ixdalin.OnvifCameraEventDriverTool.Models;
using Ixdalin.OnvifProxy;
using Ixdalin.RcpProxy.Events;
using OnvifTopic = Ixdalin.OnvifProxy.OnvifTopic;

namespace Ixdalin.OnvifCameraEventDriverTool.ViewModels
{
    /// <summary>
    /// View model for onvif event sources of selected eventId
    /// </summary>
    public class SourcesViewModel : CommonEditViewModel
    {

        public List<string> SourceNames { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="onvifTopic">The selected onvif topic</param>
        /// <param name="eventId">The selected event id</param>
        /// <param name="sources">The collection of all the event sources</param>
        public SourcesViewModel(OnvifTopic onvifTopic, LanlezoEventId eventId, ObservableCollection<SimpleOnvifItem> sources) : base(sources)
        {
            SourceNames = new List<string>();
            if (onvifTopic != null)
            {
                foreach (var source in onvifTopic.Sources)
                {
                    SourceNames.Add(source.Name);
                }
            }
            LanlezoEventId = eventId;
        }

        /// <summary>
        /// The title of the editor
        /// </summary>
        public override string Title => Properties.Resources.EnterSource;

        public override void OnInitializeNewItem()
        {
            // The row that was just added is taken to be the last item in the collection.
            var newSource = DataCollection.LastOrDefault();
            if (newSource != null)
            {
                var variableName = LanlezoEventHelper.GetVariableName(LanlezoEventId);
                // The first source name of the topic becomes the default, with "source_token" used
                // when the topic has no sources or none was supplied.
                newSource.Name = SourceNames.Any() ? SourceNames.First() : "source_token";
                newSource.OnvifDataType = OnvifDataType.Text;
                // The value defaults to the variable name linked to the selected event id.
                newSource.Value = variableName;
            }

            OkCommand.RaiseCanExecuteChanged();
        }
    }
}
