using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace Ixdalin.Frontend.Framework.Wpf.Controls
{
    /// <summary>
    /// The file document scroll viewer.
    /// </summary>
    public class FileDocumentScrollViewer : FlowDocumentScrollViewer
    {
        /// <summary>
        /// The scroll command property.
        /// </summary>
        public static readonly DependencyProperty ScrollCommandProperty =
            DependencyProperty.Register(
                "ScrollCommand",
                typeof(ICommand),
                typeof(FileDocumentScrollViewer));

        /// <summary>
        /// The document file path property.
        /// </summary>
        public static readonly DependencyProperty FilePathProperty =
            DependencyProperty.Register(
                "FilePath",
                typeof(string),
                typeof(FileDocumentScrollViewer),
                new PropertyMetadata(OnFileChanged));

        private static void OnFileChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is FileDocumentScrollViewer viewer && viewer.FilePath != null)
            {
                var flowDocument = viewer.Document;

                // Load a file content because different embeded inline objects will be lost by using LoadFile().
                var textRange = new TextRange(flowDocument.ContentStart, flowDocument.ContentEnd);
                // The file opens read-only and shares read access, so other readers can keep it
                // open; a missing file throws from here.
                using (FileStream stream = new FileStream(viewer.FilePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    textRange.Load(stream, DataFormats.Rtf);
                }

                // FindImages returns a finished list, so removing inlines here does not change a
                // walk that is still running.
                foreach (var image in FindImages(flowDocument))
                {
                    image.SiblingInlines?.Remove(image);
                }
            }
        }

        private static IEnumerable<InlineUIContainer> FindImages(FlowDocument document)
        {
            var list = new List<InlineUIContainer>();

            BlockCollection blocks = document.Blocks;

            // The walk goes through every context position from the first block to the end of the
            // last one; an empty document has no FirstBlock, so this needs at least one block.
            for (TextPointer pointer = blocks.FirstBlock.ElementStart;
                pointer != null && pointer.CompareTo(blocks.LastBlock.ElementEnd) != 1;
                pointer = pointer.GetNextContextPosition(LogicalDirection.Forward))
            {
                if (pointer.Parent is InlineUIContainer inlineUi && inlineUi.Child is Image)
                {
                    list.Add(inlineUi);
                }
            }

            return list;
        }

        /// <inheritdoc />
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Override the scroll viewer because it is not accessible as public.
            if (this.GetTemplateChild("PART_ContentHost") is ScrollViewer scrollViewer)
            {
                scrollViewer.ScrollChanged += this.OnScrollChanged;
            }
        }

        private void OnScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // The raw ScrollChangedEventArgs is passed as the command parameter, without a
            // CanExecute check.
            this.ScrollCommand?.Execute(e);
        }

        /// <summary>
        /// Gets or sets the scroll command.
        /// </summary>
        /// <value>
        /// The scroll command.
        /// </value>
        public ICommand ScrollCommand
        {
            get { return (ICommand)GetValue(ScrollCommandProperty); }
            set { SetValue(ScrollCommandProperty, value); }
        }

        /// <summary>
        /// Gets or sets the file path to display.
        /// </summary>
        /// <value>
        /// The file path.
        /// </value>
        public string FilePath
        {
            get { return (string)GetValue(FilePathProperty); }
            set { SetValue(FilePathProperty, value); }
        }
    }
}
