/*
 * A file's transfer model, built empty, from an ID, name and expiry, or from a stored File entity.
 * JSON serialization writes only the ID, expiry and name; the content bytes, content type and
 * comment are ignored.
 */
using Ixdalin.Ace.VisitorManagement.Data.Models;
using File = Ixdalin.Ace.VisitorManagement.Data.Models.File;
using System.Text.Json.Serialization;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Files
{
    public class FileData
    {
        public FileData() { }

        public FileData(Guid fileID, string originalName, DateTimeOffset? expirationDate)
        {
            FileID = fileID;
            FileName = originalName;
            ExpirationDate = expirationDate;
        }

        /// <summary>
        /// Copies the entity's fields and maps OriginalName to FileName; passing withValue false
        /// leaves FileValue null, so the content bytes are not carried.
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
