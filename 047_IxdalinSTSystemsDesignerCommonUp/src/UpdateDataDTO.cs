/*
 * Describes one update: its version, the hash a downloaded file must match, its type, activation
 * date and target application. UpdatesLoader fills it from JSON responses.
 */
using Newtonsoft.Json;
using System;
using System.Xml.Serialization;

namespace Ixdalin.ST.SystemsDesigner.Common.Updater
{
    public class UpdateDataDTO
    {
        public int Id { get; set; }
        public string Version { get; set; }
        public string Hash { get; set; }
        public DateTime ActivationDate { get; set; }
        public string Description { get; set; }
        public string Application { get; set; }
        public UpdateType Type { get; set; }
    }
}
