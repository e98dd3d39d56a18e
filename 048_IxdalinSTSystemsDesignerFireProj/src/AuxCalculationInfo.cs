/*
 * Immutable holder of four strings set once in the constructor: an aux input value plus the alarm,
 * standby and inrush property strings paired with it.
 */
namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI;

internal class AuxCalculationInfo
{
    public AuxCalculationInfo(string auxInputAux, string alarmProperty, string standbyProperty, string inrushProperty)
    {
        AuxInputAux = auxInputAux;
        AlarmProperty = alarmProperty;
        StandbyProperty = standbyProperty;
        InrushProperty = inrushProperty;
    }

    public string AuxInputAux { get; }

    public string AlarmProperty { get; }

    public string StandbyProperty { get; }

    public string InrushProperty { get; }
}
