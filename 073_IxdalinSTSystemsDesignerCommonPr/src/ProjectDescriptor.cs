using System;
using System.IO;

namespace Ixdalin.ST.SystemsDesigner.Common.Projects
{
    /// <summary>
    /// A lightweight representation of a project
    /// </summary>
    public class ProjectDescriptor
    {
        /// <summary>
        /// Leaves every property at its default (null strings, DateTime.MinValue, false), for
        /// callers that fill the object themselves.
        /// </summary>
        public ProjectDescriptor()
        {
        }

        /// <summary>
        /// Builds a <see cref="ProjectDescriptor"/> for a project that has not been saved yet.
        /// </summary>
        /// <param name="name">The name of the project</param>
        public ProjectDescriptor(string name)
            : this(name, path: null, lastModified: DateTime.UtcNow, details: null)
        {
        }

        /// <summary>
        /// Build a copy of the provided <see cref="ProjectDescriptor"/>, where the <c>Name</c> and the <c>Path</c> are updated according to the provided <c>path</c>
        /// </summary>
        /// <param name="path">The new path</param>
        /// <param name="old">The older descriptor</param>
        public ProjectDescriptor(string path, ProjectDescriptor old)
            : this(System.IO.Path.GetFileNameWithoutExtension(path), path, old?.Details, old)
        {
        }

        /// <summary>
        /// Build a copy of the provided <see cref="ProjectDescriptor"/>, where the <c>Name</c> and the <c>Details</c> are updated according to the provided arguments
        /// </summary>
        /// <param name="name">The new name</param>
        /// <param name="details">The optional details</param>
        /// <param name="old">The older descriptor</param>
        public ProjectDescriptor(string name, string details, ProjectDescriptor old)
            : this(name, old?.Path, details, old)
        {
        }

        /// <summary>
        /// Build a copy of the provided <see cref="ProjectDescriptor"/>, where the <c>Name</c> and <c>Path</c> are updated according to the provided arguments
        /// </summary>
        /// <param name="name">The new name</param>
        /// <param name="path">The new path</param>
        /// <param name="details">The optional details</param>
        /// <param name="old">The older descriptor</param>
        public ProjectDescriptor(string name, string path, string details, ProjectDescriptor old)
            : this(name, path, DateTime.UtcNow, details)
        {
            // Only the error flag is carried over; Name, Path, Details and LastModified come from
            // the arguments and the current time.
            if (old != null)
            {
                // A copy made from a null old descriptor leaves ContainsErrors false.
                ContainsErrors = old.ContainsErrors;
            }
        }

        /// <summary>
        /// Every public constructor ends here, so all fields are set in one place.
        /// </summary>
        private ProjectDescriptor(string name, string path, DateTime lastModified, string details)
        {
            // When derived from a path, the name is the file name without extension, e.g.
            // "C:\p\Site.ext" gives "Site".
            Name = name;
            // Null here marks a project that has never been saved; the name-only constructor
            // always passes null.
            Path = path;
            // The copying constructors pass DateTime.UtcNow, so any derived descriptor is stamped
            // in UTC and never keeps the old timestamp.
            LastModified = lastModified;
            Details = details;
        }

        /// <summary>
        /// Gets or sets the name of the project.
        /// </summary>
        /// <remarks>Should match the file name without extension</remarks>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the full path of the project file. Can be <c>null</c> if the project has never been saved.
        /// </summary>
        public string Path { get; set; }

        /// <summary>
        /// Gets or sets the date of the last modification of the project file.
        /// </summary>
        public DateTime LastModified { get; set; }

        /// <summary>
        /// Gets or sets the optional details that can be set by the user.
        /// </summary>
        public string Details { get; set; }

        /// <summary>
        /// Returns whether the loading of the file issued errors that were automatically solved
        /// </summary>
        public bool ContainsErrors { get; set; }
    }
}
