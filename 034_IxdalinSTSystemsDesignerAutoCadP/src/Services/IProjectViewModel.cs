using System;
using System.Collections.Generic;
using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Domain;

namespace Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Services
{
    /// <summary>The fire projects of the open drawings, shown in the project palette.</summary>
    public interface IProjectViewModel
    {
        Workspace FireSystemWorkspace { get; }
        bool CanAssignDevices { get; }
        bool CanUnassignDevices { get; }
        void AddProject(string document, ProjectModel project);
        void RemoveProject(string document);
        void UnassignDevices();
        void RefreshDevices();
        void SyncSummary();
    }
}
