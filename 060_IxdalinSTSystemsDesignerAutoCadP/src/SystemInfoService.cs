/*
 * Collects version strings for the AutoCAD application, the .NET runtime, the operating system and
 * the plugin's own assembly into one SystemInfo.
 */
using System;
using Autodesk.AutoCAD.ApplicationServices;
using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Domain;
using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Services.CAD
{
    public class SystemInfoService : ISystemInfo
    {
        public SystemInfo GetSystemInfo()
        {
            return new SystemInfo
            {
                AutoCadVersion = Application.Version.ToString(),
                DotNetVersion = Environment.Version.ToString(),
                OperationSystem = Environment.OSVersion.ToString(),
                PluginVersion = GetType().Assembly.GetName().Version.ToString()
            };
        }
    }
}
