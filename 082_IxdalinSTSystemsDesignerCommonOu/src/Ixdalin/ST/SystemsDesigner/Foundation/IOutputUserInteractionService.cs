/*
 * Gets an output file path for a filter; the directory and the default file name both default to
 * null.
 */
using System;

namespace Ixdalin.ST.SystemsDesigner.Foundation
{
    public interface IOutputUserInteractionService
    {
        String GetOutputFilePath(String filter, String directory = null, String defaultFileName = null);
    }
}
