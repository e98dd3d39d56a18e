/*
 * Keeps the list of known project descriptors and persists it in Projects.json. The constructor
 * opens that file for reading and writing, loads descriptors whose project file still exists, and
 * keeps the stream open for the service's lifetime. Add, replace and remove change only the
 * in-memory collection. Dispose writes the current list back through the same stream and then
 * closes it, so changes are stored only once the service is disposed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;

using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.Projects.Imp
{
    /// <summary>
    /// Serialized shape of the registry file; Flush never sets Version, so each write stores the
    /// "1.0" default.
    /// </summary>
    internal class ProjectRegistryData
    {
        public string Version { get; set; } = "1.0";
        
        public List<ProjectDescriptor> Projects { get; set; }
    }
    
    public class ProjectRegistryService : IProjectRegistryService, IDisposable
    {
        private const string FileName = "Projects.json";

        private IStreamSerializer _serializer;
        private IErrorRegistry _errors;

        private Stream _stream;

        #region Constructors and destructor

        
        public ProjectRegistryService(
            IErrorRegistry errors,
            IFileService fileService,
            IStreamSerializer serializer,
            IModelCollection<ProjectDescriptor> collection)
        {
            Projects = collection;

            _serializer = serializer;
            _errors = errors;

            try
            {
                // OpenOrCreate lets a first run start with a new file; the stream is kept so Flush
                // can rewrite the same file.
                _stream = fileService.Create(FileName, FileMode.OpenOrCreate, FileAccess.ReadWrite);

                var data = _serializer.Deserialize<ProjectRegistryData>(_stream);
                // Guards against a file that yields no data or no project list.
                if (data != null && data.Projects != null)
                {
                    // Entries with an empty path or a missing file are dropped here, so they are
                    // also absent after the next flush.
                    data
                        .Projects
                        .Where(CheckProjectFileExistence)
                        .ForEach(p => Projects.Add(p));
                }
            }
            catch (FoundationException ex)
            {
                // Only FoundationException is caught, and it is reported as Information. If the
                // file could not be created, _stream stays null and Dispose skips the flush
                // entirely.
                _errors.Register(
                    this,
                    TextResources.Resources.FaildToReadRecentProjects,
                    ex,
                    ErrorTypes.Information, null, ".ctor");
            }
        }

        #endregion
        
        public IModelCollection<ProjectDescriptor> Projects { get; private set; }
     
        /// <see cref="IProjectRegistryService.AddProject"/> 
        public void AddProject(ProjectDescriptor project)
        {
            // Skips adding when the collection already reports this descriptor, so repeated adds
            // don't duplicate entries.
            if (Projects.IndexOf(project) < 0)
            {
                Projects.Add(project);
            }
        }

        /// <see cref="IProjectRegistryService.ReplaceProject"/> 
        public void ReplaceProject(ProjectDescriptor descriptor, ProjectDescriptor newDescriptor)
        {
            // If any project file with old descriptor is reopened we should remove that project descriptor from the list array
            var repeatingDescriptor = Projects.FirstOrDefault(p => p != descriptor && p.Path == newDescriptor.Path && p.Name == newDescriptor.Name);
            // A different entry pointing to the same path and name as the new descriptor is
            // removed first, so the list doesn't end up with two entries for one file.
            if (repeatingDescriptor != null)
            {
                RemoveProject(repeatingDescriptor);
            }

            // The index is looked up after that removal because RemoveAt shifts later positions.
            var index = Projects.IndexOf(descriptor);
            if (index >= 0)
            {
                // Replacing in place keeps the entry's position; an unknown descriptor is appended
                // instead.
                Projects[index] = newDescriptor;
            }
            else
            {
                Projects.Add(newDescriptor);
            }
        }

        /// <see cref="IProjectRegistryService.RemoveProject"/>
        public void RemoveProject(ProjectDescriptor project)
        {
            // Removing a descriptor that isn't in the list does nothing.
            var index = Projects.IndexOf(project);
            if (index >= 0)
            {
                Projects.RemoveAt(index);
            }
        }
        
        #region IDisposable

        
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        /// <summary>
        /// Stores the current state of the registry
        /// </summary>
        private void Flush()
        {
            try
            {
                // Snapshots the collection so the serializer works on a plain list.
                var data = new ProjectRegistryData()
                {
                    Projects = Projects.ToList()
                };

                // The serializer rewrites the whole file, replacing what was read at start.
                _serializer.Serialize(_stream, data, true);
            }
            catch (StreamSerializerException ex)
            {
                // A write failure is reported as FatalError but not rethrown, so Dispose still
                // closes the stream.
                _errors.Register(
                    this,
                    TextResources.Resources.FailedToWriteRecentProjects,
                    ex,
                    ErrorTypes.FatalError, null, nameof(Flush));
            }
        }

        /// <summary>
        /// Disposes any unmanaged resources
        /// </summary>
        /// <param name="disposing">
        /// False - Cleaning unmanaged resources; True otherwise
        /// </param>
        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Nulling the stream afterwards means a second Dispose neither flushes nor closes
                // again.
                if (_stream != null)
                {
                    Flush();
                    _stream.Close();
                    _stream = null;
                }
            }
        }

        /// <summary>
        /// Checks whether a project file exists for a descriptor
        /// </summary>
        /// <param name="descriptor">The descriptor to check</param>
        /// <returns>True if the project file exists</returns>
        private bool CheckProjectFileExistence(ProjectDescriptor descriptor)
        {
            // An empty path is rejected before File.Exists is called.
            return !string.IsNullOrEmpty(descriptor.Path) && File.Exists(descriptor.Path);
        }
    }
}
