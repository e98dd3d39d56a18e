/*
 * Result of a configuration read: its state plus error and warning messages. Both message lists
 * start as empty lists rather than null.
 */
using System.Collections.Generic;

namespace Ixdalin.Utilities.EncryptedConfiguration
{
    public class ReadResult
    {
        public ConfigurationState ConfigurationState { get; set; }

        public IEnumerable<string> Errors { get; set; }

        public IEnumerable<string> Warnings { get; set; }

        public ReadResult()
        {
            Errors = new List<string>();
            Warnings = new List<string>();
        }
    }
}
