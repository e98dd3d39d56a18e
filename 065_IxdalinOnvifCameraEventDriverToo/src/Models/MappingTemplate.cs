using Ixdalin.Frontend.Framework.Wpf;
using Ixdalin.OnvifCameraEventDriverTool.Common;
using Ixdalin.RcpProxy.Events;
using Resources = Ixdalin.OnvifCameraEventDriverTool.Properties.Resources;

namespace Ixdalin.OnvifCameraEventDriverTool.Models
{
    /// <summary>
    /// Mapping template
    /// </summary>
    public class MappingTemplate : BindableBase
    {
        private const char DIRTY_CHAR = '*';
        private bool isActiveOnVsg;
        private string name;
        private bool isDirty;
        private OnvifDeviceEventMap onvifDeviceMap;

        /// <summary>
        /// The template name
        /// </summary>
        public string Name
        {
            get => name;
            set
            {
                SetProperty(ref name, value);
                RaisePropertyChanged(nameof(DisplayName));
                if (OnvifDeviceMap != null)
                {
                    // The device map's table name is kept the same as the template name.
                    OnvifDeviceMap.MappingTableName = name;
                }
            }
        }

        /// <summary>
        /// The name to be displayed in the combo box.
        /// </summary>
        public string DisplayName => GetDisplayName();

        /// <summary>
        /// Flag indicating the template is pre-configured from the VSG.
        /// </summary>
        public bool IsPreConfigured { get; set; }

        /// <summary>
        /// Flag indicating that the template is active on VSG side.
        /// </summary>
        public bool IsActiveOnVsg
        {
            get => isActiveOnVsg;
            set => SetProperty(ref isActiveOnVsg, value);
        }

        /// <summary>
        /// Flag indicating user has modified the template.
        /// </summary>
        public bool IsDirty
        {
            get => isDirty;
            set
            {
                // Pre-configured templates must never be marked dirty; setting the flag, even to
                // false, throws.
                if (IsPreConfigured)
                {
                    throw new System.InvalidOperationException(
                        "Cannot set IsDirty property if template is pre-configured.");
                }

                var wasDirty = isDirty;
                SetProperty(ref isDirty, value);
                // Name and DisplayName are raised again because the shown name gains or loses the
                // trailing '*'.
                RaisePropertyChanged(nameof(Name));
                RaisePropertyChanged(nameof(DisplayName));
                if (!wasDirty &&
                    isDirty && OnvifDeviceMap != null)
                {
                    // FileVersion goes up only on the switch from clean to dirty, so a run of
                    // edits before saving adds one in total; for example, 4 becomes 5 and not 7.
                    OnvifDeviceMap.FileVersion++;
                }
                if (value)
                {
                    // A modified template no longer matches what is active on the VSG.
                    IsActiveOnVsg = false;
                }
            }
        }

        /// <summary>
        /// The Onvif device Event Map
        /// </summary>
        public OnvifDeviceEventMap OnvifDeviceMap
        {
            get => onvifDeviceMap;
            set
            {
                onvifDeviceMap = value;
                // The old editor is disposed and a new one is built for every assignment,
                // including null.
                MappingTemplateEditor?.Dispose();
                MappingTemplateEditor = new MappingTemplateEditor(onvifDeviceMap);
            }
        }

        internal MappingTemplateEditor MappingTemplateEditor { get; private set; }

        /// <summary>
        /// ToString override
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return GetDisplayName();
        }

        /// <summary>
        /// Clears the custom mapping error.
        /// </summary>
        public void ClearMappingError()
        {
            if (OnvifDeviceMap != null)
            {
                OnvifDeviceMap.CustomMappingError = false;
            }
        }


        #region private methods

        private string GetDisplayName()
        {
            // OnvifDeviceMap is dereferenced here without a null check, so pre-configured
            // templates are expected to have a map.
            if (IsPreConfigured &&
                !OnvifDeviceMap.ApplyDefault)
            {
                return $"{name} ({Resources.PreConfigured})";
            }

            return isDirty ? $"{name}{DIRTY_CHAR}" : name;
        }

        #endregion
    }
}
