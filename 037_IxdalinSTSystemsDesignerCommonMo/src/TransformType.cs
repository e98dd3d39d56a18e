namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    /// <summary>
    /// Transformation made while following pipeline towards the register.
    /// </summary>
    public enum TransformType
    {
        /// <summary>
        /// Moves by set offset.
        /// </summary>
        Translate,

        /// <summary>
        /// Multiplies by set value.
        /// </summary>
        Scale,

        /// <summary>
        /// Rotates by defined angle, axis and point.
        /// </summary>
        Rotate,

        /// <summary>
        /// Transforms by set matrix.
        /// </summary>
        Matrix
    }
}
