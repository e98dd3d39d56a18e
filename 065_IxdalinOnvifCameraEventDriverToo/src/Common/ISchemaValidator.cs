/*
 * Validates a file by path and exposes the error and warning messages as text.
 */
using System.Collections.Generic;

namespace Ixdalin.OnvifCameraEventDriverTool.Common
{
    internal interface ISchemaValidator
    {
        IEnumerable<string> Errors { get; }

        IEnumerable<string> Warnings { get; }

        bool IsSchemaValid(string path);
    }
}
