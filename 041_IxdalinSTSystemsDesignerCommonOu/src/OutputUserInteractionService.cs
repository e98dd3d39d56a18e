/*
 * Asks the user where to save output through a Windows Forms save dialog, opening in the given
 * directory or else My Documents with the first filter selected.
 */
using System;
using System.Windows.Forms;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.Output.UI
{
    public class OutputUserInteractionService : IOutputUserInteractionService
    {
        public string GetOutputFilePath(string filter, string directory = null, string defaultFileName = null)
        {
            var openFileDialog = new SaveFileDialog
            {
                Filter = filter,
                FilterIndex = 1,
                RestoreDirectory = true,
                InitialDirectory =
                    directory ?? Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments),
                FileName = defaultFileName
            };

            // Cancel or any other non-OK result yields null, so callers must check before writing.
            return openFileDialog.ShowDialog() == DialogResult.OK ? openFileDialog.FileName : null;
        }
    }
}
