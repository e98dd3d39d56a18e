/*
 * Holds one project's devices, name and summary entries. The constructor creates every collection,
 * so callers can add without null checks, and seeds the summary with one System group item, so a
 * new project's summary is never empty.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Domain
{
    /// <summary>
    /// Represents a Project from Autocad
    /// </summary>
    public class ProjectModel
    {
        public ProjectModel()
        {
            Devices = new ObservableCollection<DeviceModel>();
            Summary = new ObservableCollection<SummaryItem>() { new SummaryItem() { IsGroup = true, SummaryItemType = SummaryItemType.System } };
            ReadonlyAttributesModifiedList = new List<object>();
        }

        public ObservableCollection<DeviceModel> Devices { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Get-only, so the constructor's collection and its System item stay for the project's
        /// life.
        /// </summary>
        public ObservableCollection<SummaryItem> Summary { get; }
        
        public List<object> ReadonlyAttributesModifiedList { set; get; }
    }


}
