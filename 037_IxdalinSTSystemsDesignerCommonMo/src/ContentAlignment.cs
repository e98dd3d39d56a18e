/*
 * Two-value alignment, with Left as the default zero value;
 * IGeneralSettingsModel.SelectorAlignment uses it.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public enum ContentAlignment
    {
        Left,
        Right
    }
}
