using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Ixdalin.Frontend.Framework.Wpf;
using Ixdalin.Infrastructure.ArgumentGuard;
using Ixdalin.OnvifCameraEventDriverTool.Common;
using Ixdalin.OnvifCameraEventDriverTool.Models;
using Ixdalin.OnvifCameraEventDriverTool.Views;
using Ixdalin.RcpProxy.Events;
using OnvifTopic = Ixdalin.OnvifProxy.OnvifTopic;

namespace Ixdalin.OnvifCameraEventDriverTool.ViewModels
{
    /// <summary>
    /// One row of the mapping editor: a LANLEZO event in one state (On or Off) of a camera, input or
    /// relay, and the ONVIF topic, sources and conditions that raise it. Every change is written
    /// straight into the template editor's item, which MappingTemplateEditor turns into topics.
    /// </summary>
    public class LanlezoMappingListItem : BindableBase
    {
        private readonly LanlezoEventEditorItem editor;
        private OnvifTopic selectedTopic;
        private bool isDirty;
        private bool isSelected;

        public LanlezoMappingListItem(LanlezoEventEditorItem editor, IEnumerable<OnvifTopic> onvifTopics, EventType eventType)
        {
            ArgumentGuard.VerifyNullObject(editor, nameof(editor));

            this.editor = editor;
            EventType = eventType;
            OnvifTopics = new List<OnvifTopic>(onvifTopics ?? Enumerable.Empty<OnvifTopic>());
            selectedTopic = OnvifTopics.FirstOrDefault(t => string.Equals(t.TopicName, editor.TopicName, StringComparison.OrdinalIgnoreCase));
            Sources = new ObservableCollection<SimpleOnvifItem>(editor.Sources.Select(s => new SimpleOnvifItem(s)));
            Conditions = new ObservableCollection<SimpleOnvifItem>(editor.Conditions.Select(c => new SimpleOnvifItem(c)));
            EditSourcesCommand = new DelegateCommand(OnEditSources);
            EditConditionsCommand = new DelegateCommand(OnEditConditions);
        }

        public Guid DeviceFilterId { get; set; }

        public EventType EventType { get; }

        public LanlezoEventId EventId => editor.LanlezoEventId;

        public string EventName => editor.LanlezoEventId.GetEnumDescription();

        public EventState State => editor.EventState;

        public IList<OnvifTopic> OnvifTopics { get; }

        public ObservableCollection<SimpleOnvifItem> Sources { get; }

        public ObservableCollection<SimpleOnvifItem> Conditions { get; }

        public DelegateCommand EditSourcesCommand { get; }

        public DelegateCommand EditConditionsCommand { get; }

        /// <summary>
        /// The topic name as the template holds it; it stays shown when the device does not offer
        /// the topic (e.g. while it is offline).
        /// </summary>
        public string TopicName => editor.TopicName;

        public OnvifTopic SelectedTopic
        {
            get => selectedTopic;
            set
            {
                // A combo box that cannot show the template's topic hands back null; that is no
                // change and keeps the topic name.
                if (!SetProperty(ref selectedTopic, value))
                {
                    return;
                }
                editor.TopicName = value?.TopicName ?? string.Empty;
                RaisePropertyChanged(nameof(TopicName));
                IsDirty = true;
            }
        }

        public bool IsValid => editor.IsValid;

        public bool IsDirty
        {
            get => isDirty;
            set => SetProperty(ref isDirty, value);
        }

        public bool IsSelected
        {
            get => isSelected;
            set => SetProperty(ref isSelected, value);
        }

        /// <summary>
        /// Writes the rows of the sources dialog into the editor item.
        /// </summary>
        internal void ApplySources()
        {
            editor.Sources.Clear();
            foreach (var item in Sources)
            {
                editor.Sources.Add(new Source { Name = item.Name, Type = item.OnvifDataType, Value = item.Value, MatchCondition = item.MatchCondition });
            }
            RaisePropertyChanged(nameof(IsValid));
            IsDirty = true;
        }

        /// <summary>
        /// Writes the rows of the conditions dialog into the editor item, each for this row's state.
        /// </summary>
        internal void ApplyConditions()
        {
            editor.Conditions.Clear();
            foreach (var item in Conditions)
            {
                editor.Conditions.Add(new Condition { EventState = editor.EventState, Name = item.Name, Type = item.OnvifDataType, Value = item.Value, MatchCondition = item.MatchCondition });
            }
            RaisePropertyChanged(nameof(IsValid));
            IsDirty = true;
        }

        private void OnEditSources()
        {
            var before = Sources.ToList();
            using (var viewModel = new SourcesViewModel(SelectedTopic, EventId, Sources))
            {
                new SourcesView { DataContext = viewModel }.ShowDialog();
            }
            if (!before.SequenceEqual(Sources))
            {
                ApplySources();
            }
        }

        private void OnEditConditions()
        {
            var before = Conditions.ToList();
            using (var viewModel = new ConditionsViewModel(SelectedTopic, Conditions))
            {
                new ConditionsView { DataContext = viewModel }.ShowDialog();
            }
            if (!before.SequenceEqual(Conditions))
            {
                ApplyConditions();
            }
        }
    }
}
