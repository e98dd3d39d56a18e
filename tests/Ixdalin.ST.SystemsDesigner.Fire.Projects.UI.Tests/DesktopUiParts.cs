using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Common.Projects;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI.Tests
{
    /// <summary>
    /// Test double: the clipboard service belongs to the desktop UI, whose module is not part of
    /// these tests; the runtime context only hands it on.
    /// </summary>
    internal sealed class NoClipboard : IClipboardService
    {
        public void SetData(Node node)
        {
        }

        public bool Contains(string interfaceName) => false;

        public Node GetData(IRuntimeContext runtimeContext) => null;
    }

    /// <summary>
    /// Test double: popups are views of the desktop UI; no job of these tests shows one.
    /// </summary>
    internal sealed class NoPopups : IPopupModelProvider
    {
        public IPopupModel Create(object content, bool closable = false) => throw new InvalidOperationException("No popup expected: " + content);
    }

    /// <summary>
    /// Test double: drawings are views of the project domain and are exported by the WPF output
    /// module; no job of these tests draws.
    /// </summary>
    internal sealed class NoDrawing : IDrawingModel, IDrawingViewExporter, IDrawingTemplate
    {
        public string Name => "None";

        public string DisplayName => "None";

        public string DrawingViewTemplateNameNetworkingView => null;

        public string TemplateName { get; set; }

        public string TemplateDisplayName => null;

        public string TemplateAttributeName { get; set; }

        public string Header => null;

        public string ProjectName => null;

        public Node Root => null;

        public IEnumerable<Node> NetworkingItems => Enumerable.Empty<Node>();

        public IDrawingLegend Legend => null;

        public void Refresh()
        {
        }

        public void Export(string format, IDrawingModel content) => throw new InvalidOperationException("No drawing expected");
    }

    /// <summary>
    /// Test double of the desktop's user interaction (dialogs and prompts): file dialogs answer
    /// with the path the test chose, prompts answer "no".
    /// </summary>
    internal sealed class ScriptedUser : IUserInteractionService
    {
        public string ChosenPath { get; set; }

        public string SaveProjectAs(string name) => ChosenPath;

        public string OpenProjectFromDisk() => ChosenPath;

        public string ImportProject() => ChosenPath;

        public Task<PromptResult> SaveProjectBeforeClosing(string name) => Task.FromResult(PromptResult.No);

        public Task<PromptResult> DeleteProjectConfirmation(string name) => Task.FromResult(PromptResult.No);

        public Task<PromptResult> DeleteReanonlyAttributeConfirmation(string name) => Task.FromResult(PromptResult.No);

        public Task<PromptResult> RenameProjectConfirmation(string name, string newName) => Task.FromResult(PromptResult.No);

        public Task<bool> GetUserConfirmation(string message, string question, string id) => Task.FromResult(false);

        public IProgressReporter CreateProgressPopup() => throw new InvalidOperationException("No progress popup expected");
    }

    /// <summary>
    /// Test data: writes a fire project file as an older version of the program did (its header
    /// version and its model part), to be opened by the fire project handler.
    /// </summary>
    internal sealed class OldFireProjectFile : IDomainProjectHandler
    {
        private readonly IStreamSerializer _serializer;
        private readonly Storage _model;

        public OldFireProjectFile(IStreamSerializer serializer, string version, Storage model)
        {
            _serializer = serializer;
            _model = model;
            Header = new ProjectFileHeader { FormatVersion = version, Handler = "Ixdalin.ST.SystemsDesigner.Fire.Projects.UI.dll" };
        }

        public ProjectFileHeader Header { get; }

        public object ModelRepresentation => null;

        public object ModelOutputRepresentation => null;

        public bool HasErrors => false;

        public bool IsDirty { get; set; }

        public bool CanHandle(ProjectFileHeader header) => false;

        public void CreateEmpty(Project project) => throw new InvalidOperationException();

        public void CreateNew(Project project) => throw new InvalidOperationException();

        public void SaveContent(Func<string, System.IO.Stream> streamAccessor)
        {
            using (var stream = streamAccessor(".\\Model.json"))
            {
                _serializer.Serialize(stream, _model, false);
            }
        }

        public void LoadContent(Func<string, System.IO.Stream> streamAccessor) => throw new InvalidOperationException();

        public void InitLoaded(Project project) => throw new InvalidOperationException();
    }
}
