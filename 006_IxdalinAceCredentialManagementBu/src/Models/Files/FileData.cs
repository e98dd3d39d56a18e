/*
 * Carries file metadata and, optionally, the content. It can be built empty, from an ID, name and
 * expiry, or from a stored File entity. Content, content type and comment are marked JsonIgnore,
 * so serialized output holds only the ID, the name and the expiry.
 */
using Ixdalin.Ace.CredentialManagement.Data.Models;
using System;
using System.Text.Json.Serialization;
using File = Ixdalin.Ace.CredentialManagement.Data.Models.File;

namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.Files
{
    public class FileData
    {
        public FileData()
        {

        }
        public FileData(Guid fileID, string originalName, DateTimeOffset? expirationDate)
        {
            FileID = fileID;
            FileName = originalName;
            ExpirationDate = expirationDate;
        }

        /// <summary>
        /// With withValue false, FileValue is set to null while the other fields are still filled
        /// from the entity, so the result carries metadata only.
        /// </summary>
        public FileData(File file, bool withValue = true)
        {
            FileID = file.FileID;
            Comment = file.Comment;
            ContentType = file.ContentType;
            FileName = file.OriginalName;
            FileValue = withValue ? file.FileValue : null;
            ExpirationDate = file.ExpirationDate;
        }
        public Guid FileID { get; set; }

        public DateTimeOffset? ExpirationDate { get; set; }

        [JsonIgnore]
        public byte[] FileValue { get; set; }

        public string FileName { get; set; }

        [JsonIgnore]
        public string ContentType { get; set; }

        [JsonIgnore]
        public string Comment { get; set; }
    }
}
