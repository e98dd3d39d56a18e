// Stand-in for the CAD host's application, documents and command line (the CAD program cannot run
// here): a plain in-memory document manager, system variables, alerts and command runs, written
// from the plug-in's calls. Modal windows and alerts cannot be shown here; they are recorded and
// reported through events that the stand-in host (PluginHost) or a test handles.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Windows;

namespace Autodesk.AutoCAD.ApplicationServices
{
    public class CommandEventArgs : EventArgs
    {
        public CommandEventArgs(string globalCommandName) => GlobalCommandName = globalCommandName;
        public string GlobalCommandName { get; }
    }

    public delegate void CommandEventHandler(object sender, CommandEventArgs e);

    public class DocumentCollectionEventArgs : EventArgs
    {
        public DocumentCollectionEventArgs(Document document) => Document = document;
        public Document Document { get; }
    }

    public delegate void DocumentCollectionEventHandler(object sender, DocumentCollectionEventArgs e);

    public class DocumentDestroyedEventArgs : EventArgs
    {
        public DocumentDestroyedEventArgs(string fileName) => FileName = fileName;
        public string FileName { get; }
    }

    public delegate void DocumentDestroyedEventHandler(object sender, DocumentDestroyedEventArgs e);

    public class DocumentLockModeChangedEventArgs : EventArgs
    {
        public DocumentLockModeChangedEventArgs(Document document, string globalCommandName)
        {
            Document = document;
            GlobalCommandName = globalCommandName;
        }

        public Document Document { get; }
        public string GlobalCommandName { get; }
    }

    public delegate void DocumentLockModeChangedEventHandler(object sender, DocumentLockModeChangedEventArgs e);

    public class SystemVariableChangedEventArgs : EventArgs
    {
        public SystemVariableChangedEventArgs(string name) => Name = name;
        public string Name { get; }
    }

    public delegate void SystemVariableChangedEventHandler(object sender, SystemVariableChangedEventArgs e);

    public sealed class DocumentLock : IDisposable
    {
        public void Dispose()
        {
        }
    }

    public class Document
    {
        internal Document(string name)
        {
            Name = name;
            Database = new Database(true, false) { Filename = name };
            Editor = new Editor(this);
        }

        public string Name { get; }
        public Database Database { get; }
        public Editor Editor { get; }

        public event CommandEventHandler CommandEnded;
        public event CommandEventHandler CommandCancelled;

        public DocumentLock LockDocument() => new DocumentLock();

        /// <summary>Runs the command at once (the host would queue it), as if typed.</summary>
        public void SendStringToExecute(string command, bool activate, bool wrapUpInactiveDoc, bool echoCommand)
            => Core.Application.RunCommand(this, command.Trim());

        internal void OnCommandEnded(string name, bool cancelled)
            => (cancelled ? CommandCancelled : CommandEnded)?.Invoke(this, new CommandEventArgs(name));
    }

    public class DocumentCollection : IEnumerable
    {
        readonly List<Document> _documents = new List<Document>();

        public Document MdiActiveDocument { get; private set; }
        public int Count => _documents.Count;

        public event DocumentCollectionEventHandler DocumentCreated;
        public event DocumentCollectionEventHandler DocumentActivated;
        public event DocumentCollectionEventHandler DocumentToBeDestroyed;
        public event DocumentDestroyedEventHandler DocumentDestroyed;
        public event DocumentLockModeChangedEventHandler DocumentLockModeChanged;

        /// <summary>Opens a new drawing, or the stand-in drawing file at the path, and activates it.</summary>
        public Document Add(string name)
        {
            var document = new Document(name);
            if (System.IO.File.Exists(name))
            {
                document.Database.ReadDwgFile(name, System.IO.FileShare.Read, true, string.Empty);
            }
            _documents.Add(document);
            DocumentCreated?.Invoke(this, new DocumentCollectionEventArgs(document));
            MdiActiveDocument = document;
            DocumentActivated?.Invoke(this, new DocumentCollectionEventArgs(document));
            return document;
        }

        public void CloseDocument(Document document)
        {
            DocumentToBeDestroyed?.Invoke(this, new DocumentCollectionEventArgs(document));
            _documents.Remove(document);
            if (MdiActiveDocument == document)
            {
                MdiActiveDocument = _documents.LastOrDefault();
            }
            DocumentDestroyed?.Invoke(this, new DocumentDestroyedEventArgs(document.Name));
        }

        internal void OnLockModeChanged(Document document, string globalCommandName)
            => DocumentLockModeChanged?.Invoke(this, new DocumentLockModeChangedEventArgs(document, globalCommandName));

        public IEnumerator GetEnumerator() => _documents.ToList().GetEnumerator();
    }

    public static class Application
    {
        public static DocumentCollection DocumentManager => Core.Application.DocumentManager;
        public static Window MainWindow => Core.Application.MainWindow;
        public static Version Version => Core.Application.Version;
        public static void ShowAlertDialog(string message) => Core.Application.ShowAlertDialog(message);
        public static object GetSystemVariable(string name) => Core.Application.GetSystemVariable(name);
        public static void SetSystemVariable(string name, object value) => Core.Application.SetSystemVariable(name, value);
        public static void AddObjectContextMenuExtension(RXClass rxClass, ContextMenuExtension extension) => Core.Application.AddObjectContextMenuExtension(rxClass, extension);
        public static void RemoveObjectContextMenuExtension(RXClass rxClass, ContextMenuExtension extension) => Core.Application.RemoveObjectContextMenuExtension(rxClass, extension);
    }
}

namespace Autodesk.AutoCAD.ApplicationServices.Core
{
    public static class Application
    {
        static readonly Dictionary<string, object> Variables = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase)
        {
            ["CMDNAMES"] = string.Empty,
            ["COLORTHEME"] = (short)0
        };

        public static DocumentCollection DocumentManager { get; } = new DocumentCollection();
        public static Window MainWindow { get; } = new Window();
        public static Version Version { get; } = typeof(Application).Assembly.GetName().Version;

        /// <summary>Context menus registered per entity class.</summary>
        public static List<KeyValuePair<RXClass, ContextMenuExtension>> ContextMenuExtensions { get; } = new List<KeyValuePair<RXClass, ContextMenuExtension>>();

        /// <summary>Commands the loaded plug-ins define, by name (filled by PluginHost).</summary>
        public static Dictionary<string, Action> Commands { get; } = new Dictionary<string, Action>(StringComparer.OrdinalIgnoreCase);

        public static event SystemVariableChangedEventHandler SystemVariableChanged;

        /// <summary>Raised for each alert, since no dialog can be shown here.</summary>
        public static event EventHandler<string> AlertShown;

        /// <summary>Raised for each modal window; its handler plays the user and returns on close.</summary>
        public static event EventHandler<object> ModalWindowShown;

        public static void ShowAlertDialog(string message)
        {
            Console.WriteLine("[alert] " + message);
            AlertShown?.Invoke(null, message);
        }

        public static bool? ShowModalWindow(IntPtr owner, System.Windows.Window window, bool persistSizeAndPosition)
        {
            ModalWindowShown?.Invoke(null, window);
            return null;
        }

        public static object GetSystemVariable(string name) => Variables.TryGetValue(name, out var value) ? value : null;

        public static void SetSystemVariable(string name, object value)
        {
            Variables[name] = value;
            SystemVariableChanged?.Invoke(null, new SystemVariableChangedEventArgs(name));
        }

        public static void AddObjectContextMenuExtension(RXClass rxClass, ContextMenuExtension extension)
            => ContextMenuExtensions.Add(new KeyValuePair<RXClass, ContextMenuExtension>(rxClass, extension));

        public static void RemoveObjectContextMenuExtension(RXClass rxClass, ContextMenuExtension extension)
            => ContextMenuExtensions.RemoveAll(e => e.Key == rxClass && e.Value == extension);

        /// <summary>
        /// Runs a command in a document: a plug-in command, or the host's SAVEAS path / QSAVE, which
        /// write the drawing and report the save through the lock-mode event. Other names only end.
        /// </summary>
        public static void RunCommand(Document document, string commandLine)
        {
            var parts = commandLine.Split(new[] { ' ' }, 2);
            var name = parts[0].ToUpperInvariant();
            Variables["CMDNAMES"] = name;
            var cancelled = false;
            try
            {
                if (name == "SAVEAS" || name == "QSAVE")
                {
                    if (parts.Length > 1)
                    {
                        document.Database.Filename = parts[1];
                    }
                    document.Database.SaveAs(document.Database.Filename);
                    DocumentManager.OnLockModeChanged(document, "#" + name);
                }
                else if (Commands.TryGetValue(name, out var command))
                {
                    command();
                }
            }
            catch
            {
                cancelled = true;
                throw;
            }
            finally
            {
                Variables["CMDNAMES"] = string.Empty;
                document.OnCommandEnded(name, cancelled);
            }
        }
    }
}

namespace Autodesk.AutoCAD.EditorInput
{
    public enum PromptStatus { None, OK, Cancel, Error }

    public class PromptResult
    {
        internal PromptResult(PromptStatus status, string text)
        {
            Status = status;
            StringResult = text;
        }

        public PromptStatus Status { get; }
        public string StringResult { get; }
    }

    public class SelectionSet
    {
        readonly ObjectId[] _ids;
        internal SelectionSet(ObjectId[] ids) => _ids = ids;
        public int Count => _ids.Length;
        public ObjectId[] GetObjectIds() => _ids.ToArray();
    }

    public class PromptSelectionResult
    {
        internal PromptSelectionResult(ObjectId[] ids)
        {
            Status = ids.Length > 0 ? PromptStatus.OK : PromptStatus.Error;
            Value = ids.Length > 0 ? new SelectionSet(ids) : null;
        }

        public PromptStatus Status { get; }
        public SelectionSet Value { get; }
    }

    /// <summary>The command line: prompts read the queued answers that the user would type.</summary>
    public class Editor
    {
        ObjectId[] _implied = new ObjectId[0];

        internal Editor(ApplicationServices.Document document) => Document = document;

        public ApplicationServices.Document Document { get; }

        /// <summary>Answers for the next prompts, as typed by the user.</summary>
        public Queue<string> Input { get; } = new Queue<string>();

        /// <summary>Everything written to the command line.</summary>
        public System.Text.StringBuilder Output { get; } = new System.Text.StringBuilder();

        public void WriteMessage(string message)
        {
            Output.Append(message);
            Console.Write(message);
        }

        public PromptResult GetString(string message)
        {
            WriteMessage(message);
            return Input.Count > 0 ? new PromptResult(PromptStatus.OK, Input.Dequeue()) : new PromptResult(PromptStatus.Cancel, string.Empty);
        }

        public PromptSelectionResult SelectImplied() => new PromptSelectionResult(_implied);

        public void SetImpliedSelection(ObjectId[] selectedObjects) => _implied = selectedObjects ?? new ObjectId[0];
    }
}
