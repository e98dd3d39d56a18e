/*
 * Data class storing a setting's value as raw bytes, keyed by SettingID.
 */
#nullable disable
using System;

namespace Ixdalin.Ace.CredentialManagement.Data.Models
{
    public class Setting
    {
        public Guid SettingID { get; set; }

        public  byte[] Value  { get; set; }
    }
}
