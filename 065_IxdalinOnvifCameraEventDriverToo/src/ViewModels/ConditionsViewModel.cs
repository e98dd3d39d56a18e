/*
 * Supplies the editor for the conditions of an ONVIF topic. The constructor copies the topic's
 * data item names into DataNames, and each newly added condition is reset to the first of those
 * names, a Text type and an empty value.
 */
namespace Ixdalin.OnvifCameraEventDriverTool.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using Ixdalin.OnvifCameraEventDriverTool.Models;
    using Ixdalin.OnvifCameraEventDriverTool.Properties;
    using Ixdalin.OnvifProxy;
    using Ixdalin.RcpProxy.Events;
    using Ixdalin.Utilities;
    using OnvifTopic = Ixdalin.OnvifProxy.OnvifTopic;

    public class ConditionsViewModel : CommonEditViewModel
    {
        public ConditionsViewModel(
            OnvifTopic onvifTopic,
            ObservableCollection<SimpleOnvifItem> conditions) : base(conditions)
        {
            this.DataNames = new List<string>();

            // A null topic leaves DataNames empty, so new conditions get an empty name.
            if (onvifTopic != null)
            {
                foreach (OnvifSimpleItemType data in onvifTopic.Data)
                {
                    this.DataNames.Add(data.Name);
                }
            }
        }

        public List<string> DataNames { get; set; }

        public override string Title
        {
            get
            {
                return Resources.EnterData;
            }
        }

        public override void OnInitializeNewItem()
        {
            // The last entry is taken as the item just added; on an empty collection nothing is
            // reset.
            SimpleOnvifItem lastItem = this.DataCollection.LastOrDefault();

            if (lastItem != null)
            {
                lastItem.Name = this.DataNames.Any() ? this.DataNames.First() : string.Empty;
                lastItem.OnvifDataType = OnvifDataType.Text;
                lastItem.Value = string.Empty;
            }

            // The OK command is asked to re-check whether it can run after an item is added.
            this.OkCommand.RaiseCanExecuteChanged();
        }
    }
}
