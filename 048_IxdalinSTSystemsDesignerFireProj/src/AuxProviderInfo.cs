/*
 * Immutable record of one aux output that feeds a consumer, holding the source number, source
 * name, aux number and assigned count, and compared by value.
 */
namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    class AuxProviderInfo
    {
        public AuxProviderInfo(int id, string type, string auxId, int assignedQuantity)
        {
            Id = id;
            Type = type;
            AuxId = auxId;
            AssignedQuantity = assignedQuantity;
        }

        public int Id { get; }
        public string Type { get; }

        public string AuxId { get; }

        public int AssignedQuantity { get; }

        public override bool Equals(object obj)
        {
            var other = obj as AuxProviderInfo;
            return other != null
                   && Id == other.Id
                   && Type == other.Type
                   && AuxId == other.AuxId
                   && AssignedQuantity == other.AssignedQuantity;
        }

        public override int GetHashCode()
        {
            // Type must be non-null here. Leaving AuxId out still gives equal instances equal
            // hashes.
            return Id ^ Type.GetHashCode() ^ AssignedQuantity;
        }
    }
}
