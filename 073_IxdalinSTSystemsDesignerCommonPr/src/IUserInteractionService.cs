using System.Threading.Tasks;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.Projects
{
    /// <summary>
    /// Service to manage the user interaction performed by the application.
    /// </summary>
    public interface IUserInteractionService
    {
        /// <summary>
        /// Saves a project that has not been saved yet according to the rules of the platform.
        /// </summary>
        /// <param name="name">Name of the project.</param>
        /// <returns>The full path of the selected file</returns>
        string SaveProjectAs(string name);

        /// <summary>
        /// Asks the user to select the project to open.
        /// </summary>
        /// <returns>The full path of the selected file</returns>
        string OpenProjectFromDisk();

        /// <summary>
        /// Imports a project according to the rules of the platform.
        /// </summary>
        /// <returns>The full path of the selected file</returns>
        string ImportProject();

        /// <summary>
        /// Prompt the user if a regular project should be saved before closing.
        /// </summary>
        /// <param name="name">The project name.</param>
        /// <returns>The prompt result.</returns>
        Task<PromptResult> SaveProjectBeforeClosing(string name);

        /// <summary>
        /// Prompt the user if a regular project should be deleted.
        /// </summary>
        /// <param name="name">Name of the project to be deleted.</param>
        /// <returns>The prompt result.</returns>
        Task<PromptResult> DeleteProjectConfirmation(string name);

        /// <summary>
        /// Prompts the user before deleting a read-only attribute for a certain element
        /// </summary>
        /// <param name="name">The name of the read-only attribute that may be deleted</param>
        /// <returns> = PromptResult.Yes if the user agrees to delete the attribute</returns>
        Task<PromptResult> DeleteReanonlyAttributeConfirmation(string name);

        /// <summary>
        /// Prompt the user for renaming of the project.
        /// </summary>
        /// <param name="name">Name of the project to be renamed.</param>
        /// <param name="newName">New name of the project to be renamed.</param>
        /// <returns>The prompt result.</returns>
        Task<PromptResult> RenameProjectConfirmation(string name, string newName);

        /// <summary>
        /// Gets the user confirmation.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="question">The question.</param>
        /// <param name="id">The prompt id.</param>
        /// <returns>
        ///   <c>true</c> if the user confirms; otherwise, <c>false</c>.
        /// </returns>
        Task<bool> GetUserConfirmation(string message, string question, string id);

        /// <summary>
        /// Creates the progress popup to notify the progress reporter.
        /// </summary>
        /// <returns>
        /// An instance of the IProgressReporter
        /// </returns>
        IProgressReporter CreateProgressPopup();
    }
}
