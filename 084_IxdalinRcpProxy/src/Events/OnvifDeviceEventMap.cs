/*
 * Holds everything mapped for one device: identity and mapping-file details, plus its cameras,
 * inputs and relays, each of which holds topics. The internal constructor rebuilds the map from a
 * DeviceGroup's sub-tags, and GetTags flattens it back into tags. Clone chains the two, writing
 * the map to tags and parsing it again to make a copy.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixdalin.RcpProxy.Events
{
    public class OnvifDeviceEventMap
    {
        public OnvifDeviceEventMap()
        {
            Cameras = new List<OnvifCamera>();
            Inputs = new List<OnvifInput>();
            Relays = new List<OnvifRelay>();
            MappingTableName = string.Empty;
            Manufacturer = string.Empty;
            Model = string.Empty;
        }

        internal OnvifDeviceEventMap(IList<TagNode> tags)
        {
            try
            {
                // Each tag read with GetUniqueAndMandatoryTag must appear exactly once; a missing
                // or duplicate tag throws, and the catch below wraps that exception.
                DeviceId = tags.GetUniqueAndMandatoryTag(ConfigTag.DeviceId).ValueAsUShort();
                MappingFileType = (MappingFileType)tags.GetUniqueAndMandatoryTag(ConfigTag.MappingFileType).ValueAsByte();
                MappingTableName = tags.GetUniqueAndMandatoryTag(ConfigTag.MappingTableName).ValueAsString();
                SchemaVersion = tags.GetUniqueAndMandatoryTag(ConfigTag.MappingSchemaVersion).ValueAsUShort();
                FileVersion = tags.GetUniqueAndMandatoryTag(ConfigTag.MappingFileVersion).ValueAsUShort();
                Manufacturer = tags.GetUniqueAndMandatoryTag(ConfigTag.Manufacturer).ValueAsString();
                Model = tags.GetUniqueAndMandatoryTag(ConfigTag.Model).ValueAsString();
                // CustomMappingError is optional. When it is absent a byte 0 node is built, which
                // ValueAsBool reads as false.
                CustomMappingError = tags.GetOptionalUniqueTag(ConfigTag.CustomMappingError, (byte)0).ValueAsBool();
                var tempCameras = new List<OnvifCamera>();
                foreach (var camera in tags.GetAllTags(ConfigTag.CameraGroup))
                    tempCameras.Add(new OnvifCamera(camera.SubTags));
                Cameras = tempCameras;
                var tempInputs = new List<OnvifInput>();
                foreach (var input in tags.GetAllTags(ConfigTag.InputGroup))
                    tempInputs.Add(new OnvifInput(input.SubTags));
                Inputs = tempInputs;
                var tempRelays = new List<OnvifRelay>();
                foreach (var relay in tags.GetAllTags(ConfigTag.RelayGroup))
                    tempRelays.Add(new OnvifRelay(relay.SubTags));
                Relays = tempRelays;
            }
            catch (Exception ex)
            {
                // Any failure inside the try, including one in nested camera, input, relay or
                // topic parsing, surfaces as this single exception, with the original kept as the
                // inner exception.
                throw new RcpProxyException("Exception occurred while parsing event mapping payload (Missing tag).", ex);
            }
        }

        public IList<OnvifCamera> Cameras { get; set; }
        public IList<OnvifInput> Inputs { get; set; }
        public IList<OnvifRelay> Relays { get; set; }
        public ushort DeviceId { get; set; }
        /// <summary>
        /// The parsing constructor does not read ApplyDefault, so a parsed map holds false until a
        /// caller sets it.
        /// </summary>
        public bool ApplyDefault { get; set; }
        public string MappingTableName { get; set; }
        public string Manufacturer { get; set; }
        public string Model { get; set; }
        public MappingFileType MappingFileType { get; set; }
        public bool CustomMappingError { get; set; }
        public ushort SchemaVersion { get; set; }
        public ushort FileVersion { get; set; }

        /// <summary>
        /// Cameras, Inputs and Relays must all be non-null here, because Any on a null list throws.
        /// </summary>
        public bool IsEmpty => !Cameras.Any() && !Inputs.Any() && !Relays.Any();

        /// <summary>
        /// Clone needs ApplyDefault to be false. When it is true, GetTags omits the mandatory tags
        /// and the parsing constructor throws. Topics that fail IsValid are also absent from the
        /// copy.
        /// </summary>
        public OnvifDeviceEventMap Clone()
        {
            return new OnvifDeviceEventMap(GetTags());
        }

        internal List<TagNode> GetTags()
        {
            var list = new List<TagNode>();
            list.Add(new TagNode(ConfigTag.DeviceId, DeviceId));
            // ApplyDefault is always written, as byte 1 or 0, right after DeviceId.
            list.Add(new TagNode(ConfigTag.ApplyDefault, (byte)(ApplyDefault == false ? 0 : 1)));

            // When ApplyDefault is true only these two tags are written; for example, device 3
            // with defaults yields just DeviceId 3 and ApplyDefault 1.
            if (!ApplyDefault)
            {
                list.Add(new TagNode(ConfigTag.MappingTableName, MappingTableName ?? ""));
                // This tag always carries 4, whatever the MappingFileType property holds, so a
                // parsed copy reads back (MappingFileType)4.
                list.Add(new TagNode(ConfigTag.MappingFileType, (byte)4));
                list.Add(new TagNode(ConfigTag.MappingSchemaVersion, SchemaVersion));
                list.Add(new TagNode(ConfigTag.MappingFileVersion, FileVersion));
                list.Add(new TagNode(ConfigTag.Manufacturer, Manufacturer ?? ""));
                list.Add(new TagNode(ConfigTag.Model, Model ?? ""));
                list.Add(new TagNode(ConfigTag.CustomMappingError, (byte)(CustomMappingError == false ? 0 : 1)));
                // Null collections are skipped instead of throwing.
                if (Cameras != null)
                    foreach (var camera in Cameras)
                        list.Add(new TagNode(ConfigTag.CameraGroup, camera.GetTags()));
                if (Inputs != null)
                    foreach (var input in Inputs)
                        list.Add(new TagNode(ConfigTag.InputGroup, input.GetTags()));
                if (Relays != null)
                    foreach (var relay in Relays)
                        list.Add(new TagNode(ConfigTag.RelayGroup, relay.GetTags()));
            }
            return list;
        }
    }
}
