using System;
using System.Collections.Generic;
using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Domain;

namespace Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Services
{
    /// <summary>Plug-in log: errors, information and user actions.</summary>
    public interface ILogService
    {
        ILogService Error(Exception exception, string message);
        ILogService Error(string message);
        ILogService Info(string message);
        ILogService Warning(string message);
        ILogService LogAction(string action);
        ILogService LogAction();
    }
}
