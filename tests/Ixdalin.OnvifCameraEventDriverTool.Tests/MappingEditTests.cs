using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;
using Ixdalin.OnvifCameraEventDriverTool.Common;
using Ixdalin.OnvifCameraEventDriverTool.Models;
using Ixdalin.OnvifCameraEventDriverTool.ViewModels;
using Ixdalin.RcpProxy.Events;
using Xunit;
using OnvifTopic = Ixdalin.OnvifProxy.OnvifTopic;

namespace Ixdalin.OnvifCameraEventDriverTool.Tests
{
    public class MappingEditTests
    {
        private const string MotionTopic = "tns1:VideoSource/MotionAlarm";

        [Fact]
        public void EditedRowBecomesATopicOfTheTemplate()
        {
            var map = CameraMap();
            var editor = new MappingTemplateEditor(map);
            var row = new LanlezoMappingListItem(editor.GetLanlezoEventEditor(1, LanlezoEventId.MotionDetected, EventState.On), new[] { Topic(MotionTopic) }, EventType.State);

            row.SelectedTopic = row.OnvifTopics.Single();
            row.Sources.Add(new SimpleOnvifItem { Name = "Source", OnvifDataType = OnvifDataType.Text, Value = "$VIDEOSOURCETOKEN" });
            row.ApplySources();
            row.Conditions.Add(new SimpleOnvifItem { Name = "State", OnvifDataType = OnvifDataType.Boolean, Value = "true" });
            row.ApplyConditions();
            editor.UpdateMappingTemplate();

            Assert.True(row.IsDirty);
            var topic = Assert.Single(Assert.Single(map.Cameras).Topics);
            Assert.Equal(MotionTopic, topic.Name);
            var motion = Assert.Single(topic.Events);
            Assert.Equal(LanlezoEventId.MotionDetected, motion.EventId);
            var condition = Assert.Single(motion.Conditions);
            Assert.Equal(EventState.On, condition.EventState);
            Assert.Equal("true", condition.Value);
            Assert.Equal("$VIDEOSOURCETOKEN", Assert.Single(Assert.Single(motion.Triggers).Sources).Value);
        }

        [Fact]
        public void RowWithoutConditionsLeavesTheTemplateEmpty()
        {
            var map = CameraMap();
            var editor = new MappingTemplateEditor(map);
            var row = new LanlezoMappingListItem(editor.GetLanlezoEventEditor(1, LanlezoEventId.MotionDetected, EventState.On), new[] { Topic(MotionTopic) }, EventType.State);

            row.SelectedTopic = row.OnvifTopics.Single();
            row.Sources.Add(new SimpleOnvifItem { Name = "Source", OnvifDataType = OnvifDataType.Text, Value = "$VIDEOSOURCETOKEN" });
            row.ApplySources();
            editor.UpdateMappingTemplate();

            Assert.False(row.IsValid);
            Assert.Empty(Assert.Single(map.Cameras).Topics);
        }

        [Fact]
        public void ConditionsDialogWritesBackOnlyValidRows()
        {
            var topic = Topic(MotionTopic);
            var conditions = new ObservableCollection<SimpleOnvifItem>();
            var dialog = new ConditionsViewModel(topic, conditions);
            var window = new Closeable();

            dialog.AddRowCommand.Execute(null);
            var row = dialog.DataCollection.Single();
            Assert.Equal(OnvifDataType.Text, row.OnvifDataType);
            Assert.False(dialog.OkCommand.CanExecute(window));

            row.Value = "idle";
            dialog.OkCommand.Execute(window);

            Assert.Equal("idle", Assert.Single(conditions).Value);
            Assert.True(window.Closed);
        }

        [Fact]
        public void ExportedTemplateMatchesTheSchemaAndImportsBack()
        {
            var map = CameraMap();
            var motion = new LanlezoEvent { EventId = LanlezoEventId.MotionDetected, EventType = EventType.State };
            motion.Conditions.Add(new Condition { EventState = EventState.On, Name = "State", Type = OnvifDataType.Boolean, Value = "true" });
            var trigger = new Trigger { SourceTokenName = "$VIDEOSOURCETOKEN" };
            trigger.Sources.Add(new Source { Name = "Source", Type = OnvifDataType.Text, Value = "VideoSource_1" });
            motion.Triggers.Add(trigger);
            map.Cameras[0].Topics.Add(new RcpProxy.Events.OnvifTopic { Name = MotionTopic, Events = { motion } });
            var file = Path.GetTempFileName();
            try
            {
                using (var writer = new StreamWriter(file))
                {
                    new XmlSerializer(typeof(OnvifMapping)).Serialize(writer, new OnvifMapping(map, useVariables: true));
                }

                var validator = new EmfSchemaValidator();
                Assert.True(validator.IsSchemaValid(file), string.Join("\n", validator.Errors));
                OnvifMapping read;
                using (var reader = new StreamReader(file))
                {
                    read = (OnvifMapping)new XmlSerializer(typeof(OnvifMapping)).Deserialize(reader);
                }

                Assert.Equal("Acme", read.Device.Manufacturer);
                Assert.Equal("C1", Assert.Single(read.Device.Model).Name);
                var imported = Assert.Single(read.Mapping).GetCustomOnvifTopic(DeviceType.Video);
                Assert.Equal(MotionTopic, imported.Name);
                var importedEvent = Assert.Single(imported.Events);
                Assert.Equal("true", Assert.Single(importedEvent.Conditions).Value);
                Assert.Equal("$VIDEOSOURCETOKEN", Assert.Single(Assert.Single(importedEvent.Triggers).Sources).Value);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void FileWithoutManufacturerFailsTheSchema()
        {
            var file = Path.GetTempFileName();
            try
            {
                File.WriteAllText(file, "<OnvifMapping MappingTableName=\"x\" Version=\"1\"><Device /></OnvifMapping>");
                var validator = new EmfSchemaValidator();

                Assert.False(validator.IsSchemaValid(file));
                Assert.NotEmpty(validator.Errors);
            }
            finally
            {
                File.Delete(file);
            }
        }

        private static OnvifDeviceEventMap CameraMap()
        {
            var map = new OnvifDeviceEventMap { DeviceId = 3, MappingTableName = "Entrance", Manufacturer = "Acme", Model = "C1", FileVersion = 1, MappingFileType = MappingFileType.Custom };
            map.Cameras.Add(new OnvifCamera { CameraId = 1 });
            return map;
        }

        private static OnvifTopic Topic(string name)
        {
            return (OnvifTopic)typeof(OnvifTopic).GetConstructor(BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(string) }, null).Invoke(new object[] { name });
        }

        private class Closeable : ICloseable
        {
            public bool Closed { get; private set; }

            public void Close()
            {
                Closed = true;
            }
        }
    }
}
