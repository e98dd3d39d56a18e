/*
 * Shared shape for auxiliary source views: decimal overall and capacity limits plus the array of
 * auxiliary entries.
 */
namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
  internal interface IAuxSourceRepresentation
  {
    decimal OverallLimit { get; set; }

    decimal CapacityLimit { get; set; }

    AuxRepresentation[] Auxs { get; set; }
  }
}
