using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.CrossCutting;
using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.CrossCutting.Exceptions;
using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Domain;
using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Services;
using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Services.CAD;

namespace Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Views
{
    /// <summary>
    /// The fire projects of the open drawings (one per document) and the summary tree of the
    /// active one: system, panels, loops and devices, built from the devices' panel and loop
    /// attributes. Keeps the devices in step with the block attributes the user edits.
    /// </summary>
    public class ProjectViewModel : ViewModelBase, IProjectViewModel
    {
        private readonly IBlockService _blockService;
        private readonly IAutoCadService _autoCadService;
        private readonly IAttributeService _attributeService;
        private readonly IAutoCadCommandService _autoCadCommandService;
        private readonly IDialogService _dialogService;
        private readonly ILogService _logService;
        private SummaryItem _selectedItem;

        public ProjectViewModel(IBlockService blockService, IAutoCadService autoCadService, IAttributeService attributeService,
            IAutoCadCommandService autoCadCommandService, IDialogService dialogService, ILogService logService)
        {
            _blockService = blockService;
            _autoCadService = autoCadService;
            _attributeService = attributeService;
            _autoCadCommandService = autoCadCommandService;
            _dialogService = dialogService;
            _logService = logService;
            _blockService.UpdatedDevice += OnUpdatedDevice;
            _blockService.ModifyAttribute += OnModifyAttribute;
            _blockService.ResetAttribute += OnResetAttribute;
            _blockService.ActivatedDocument += (sender, e) => OnPropertyChanged(nameof(Summary));
        }

        public Workspace FireSystemWorkspace { get; } = new Workspace();

        /// <summary>The project of the active drawing, or null before the drawing is known.</summary>
        public ProjectModel CurrentProject
            => _autoCadService.ActiveDocument != null && FireSystemWorkspace.Projects.TryGetValue(_autoCadService.ActiveDocumentReference, out var project)
                ? project
                : null;

        public ObservableCollection<SummaryItem> Summary => CurrentProject?.Summary;

        /// <summary>Choosing a tree item selects its devices in the drawing.</summary>
        public SummaryItem SelectedItem
        {
            get => _selectedItem;
            set
            {
                _selectedItem = value;
                if (value != null)
                {
                    _blockService.SelectDevices(Devices(value).Select(d => d.AcadObjectId).ToList());
                }
                OnPropertyChanged();
            }
        }

        public bool CanAssignDevices => _blockService.GetSelectedDevices().Any();

        public bool CanUnassignDevices => _blockService.GetSelectedDevices().Any(d => d.GetDeviceAssignment() != DeviceAssignment.IsUnassigned);

        public void AddProject(string document, ProjectModel project)
        {
            FireSystemWorkspace.Projects[document] = project;
            SyncSummary();
        }

        public void RemoveProject(string document)
        {
            FireSystemWorkspace.Projects.Remove(document);
            OnPropertyChanged(nameof(Summary));
        }

        public void UnassignDevices()
        {
            try
            {
                _blockService.UpdatePropertyPanelAndLoopToAllSelectBlocks(string.Empty, string.Empty, _blockService.GetSelectedDevices());
                RefreshDevices();
                _autoCadCommandService.RefreshPropertiesPalette();
            }
            catch (CadException ex)
            {
                _logService.Error(ex, nameof(UnassignDevices));
                _dialogService.ShowAlert(TextResources.Resources.GeneralError);
            }
        }

        public void RefreshDevices()
        {
            var project = CurrentProject;
            if (project != null)
            {
                project.Devices = new ObservableCollection<DeviceModel>(_blockService.GetExistingDevices());
                SyncSummary();
            }
        }

        /// <summary>
        /// Rebuilds the tree of the active project from its devices: a device hangs under its
        /// loop, its panel, the loop of its panel, or the system when it is unassigned.
        /// </summary>
        public void SyncSummary()
        {
            var project = CurrentProject;
            if (project == null)
            {
                return;
            }
            var system = project.Summary.First();
            system.Name = project.Name;
            system.Items.Clear();
            foreach (var device in project.Devices)
            {
                var parent = system;
                switch (device.GetDeviceAssignment())
                {
                    case DeviceAssignment.IsAssignedToPanelAndLoop:
                        parent = Group(Group(system, SummaryItemType.Panel, device.GrandParentName), SummaryItemType.Loop, device.ParentName);
                        break;
                    case DeviceAssignment.IsAssignedToPanel:
                        parent = Group(system, SummaryItemType.Panel, device.ParentName);
                        break;
                    case DeviceAssignment.IsAssignedToLoop:
                        parent = Group(system, SummaryItemType.Loop, device.ParentName);
                        break;
                }
                parent.Items.Add(new SummaryItem
                {
                    Id = device.DeviceId.ToString(),
                    ParentId = parent.Id,
                    Name = device.Name,
                    Product = device.Product,
                    Quantity = 1,
                    SummaryItemType = SummaryItemType.Device,
                    ParentDeviceType = parent.SummaryItemType,
                    AcadObjectId = device.DeviceId,
                    Properties = device.Properties
                });
                parent.ChildrenCount = parent.Items.Count;
            }
            system.ChildrenCount = system.Items.Count;
            OnPropertyChanged(nameof(Summary));
        }

        private static SummaryItem Group(SummaryItem parent, SummaryItemType type, string name)
        {
            var group = parent.Items.FirstOrDefault(i => i.SummaryItemType == type && i.Name == name);
            if (group == null)
            {
                group = new SummaryItem
                {
                    Id = parent.Id + "/" + name,
                    ParentId = parent.Id,
                    IsGroup = true,
                    Name = name,
                    SummaryItemType = type,
                    ParentDeviceType = parent.SummaryItemType
                };
                parent.Items.Add(group);
                parent.ChildrenCount = parent.Items.Count;
            }
            return group;
        }

        private static IEnumerable<SummaryItem> Devices(SummaryItem item)
            => item.SummaryItemType == SummaryItemType.Device ? new[] { item } : item.Items.SelectMany(Devices);

        /// <summary>A panel or loop typed into a block moves its device in the tree.</summary>
        private void OnUpdatedDevice(object sender, AttributesEventArgs e)
        {
            var device = CurrentProject?.Devices.FirstOrDefault(d => d.DeviceId == e.ObjectId);
            if (device == null || (e.AttributeName != BlockAttributes.Panel && e.AttributeName != BlockAttributes.Loop))
            {
                return;
            }
            _attributeService.CheckAttributesUpdated(device, e, out var panel, out var loop);
            device.EnrichDevice(panel, loop);
            SyncSummary();
        }

        /// <summary>Keeps the value a read-only attribute had before the user edits it.</summary>
        private void OnModifyAttribute(object sender, AttributesEventArgs e)
        {
            var saved = CurrentProject?.ReadonlyAttributesModifiedList;
            if (saved != null && !saved.OfType<AttributesEventArgs>().Any(a => a.ObjectId == e.ObjectId))
            {
                saved.Add(e);
            }
        }

        /// <summary>Writes back the kept value of a read-only attribute that was changed.</summary>
        private void OnResetAttribute(object sender, AttributesEventArgs e)
        {
            var saved = CurrentProject?.ReadonlyAttributesModifiedList;
            var before = saved?.OfType<AttributesEventArgs>().FirstOrDefault(a => a.ObjectId == e.ObjectId);
            if (before == null)
            {
                return;
            }
            // The kept value is dropped only after the write-back, whose own modify/reset events then
            // find it still kept and the value already restored (else the two would undo each other).
            if (before.AttributeValue != e.AttributeValue)
            {
                _blockService.WriteAttibute(e.ObjectId, before.AttributeValue);
            }
            saved.Remove(before);
        }
    }
}
