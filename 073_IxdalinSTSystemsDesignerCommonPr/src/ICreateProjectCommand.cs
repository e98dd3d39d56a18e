using System.Windows.Input;

namespace Ixdalin.ST.SystemsDesigner.Common.Projects
{
    /// <summary>
    /// A command of the start page that creates a new project of one kind; Title is its caption.
    /// </summary>
    public interface ICreateProjectCommand : ICommand
    {
        string Title { get; }
    }
}
