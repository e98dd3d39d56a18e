/*
 * Shared projection constants: four integer sizes and a set of string keys naming level, read-only
 * and editor kinds.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public class ProjectionTemplateDefinitions
    {
        /// <summary>
        /// Sizes ascend from Small to ExtraLarge; as const values they are compiled into callers,
        /// so changing one needs those callers rebuilt.
        /// </summary>
        public const int Small = 140;
        public const int Medium = 200;
        public const int Large = 300;
        public const int ExtraLarge = 500;

        /// <summary>
        /// Each key's text equals its constant name, so code using the literal and code using the
        /// constant match.
        /// </summary>
        public const string ProjectionLevelProperty = "ProjectionLevelProperty";
        public const string ProjectionReadOnlyProperty = "ProjectionReadOnlyProperty";
        public const string ProjectionIntegerEditor = "ProjectionIntegerEditor";
        public const string ProjectionDecimalEditor = "ProjectionDecimalEditor";
        public const string ProjectionStringEditor = "ProjectionStringEditor";
        public const string ProjectionDropDownEditor = "ProjectionDropDownEditor";
        public const string ProjectionEditableDropDownEditor = "ProjectionEditableDropDownEditor";
        public const string ProjectionCheckBoxEditor = "ProjectionCheckBoxEditor";
        public const string ProjectionCheckBoxEditorReadOnly = "ProjectionCheckBoxEditorReadOnly";
        public const string ProjectionCountEditor = "ProjectionCountEditor";
    }
}
