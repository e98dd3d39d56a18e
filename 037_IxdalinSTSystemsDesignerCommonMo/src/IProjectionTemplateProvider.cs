namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    using System.Collections.Generic;

    /// <summary>
    /// This interfaces provides access to <see cref="ProjectionTemplate"/>. Providing an implementation allows
    /// projects to supply their own projections.
    /// </summary>
    public interface IProjectionTemplateProvider
    {
        /// <summary>
        /// Obtains all templates this object provides.
        /// </summary>
        IEnumerable<ProjectionTemplate> Templates { get; }
    }
}
