/*
 * Exchanges messages made of text lines over one end of an anonymous pipe, acting as the server or
 * the client end depending on the stream it is given. A message is its lines followed by one empty
 * line: WriteLines appends that line and ReadLines stops at it. The reader and writer are created
 * lazily on first use and then kept, so consecutive messages share their buffering. PipeId, which
 * is the client handle string, prefixes log lines. Non-critical failures are logged as warnings
 * instead of thrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using log4net;

namespace Ixdalin.Utilities.Pipes
{
    internal class AnonymousPipeImpl : IPipeWriter, IDisposable, IPipeReader
    {
        private static readonly ILog logger = LogManager.GetLogger(typeof(AnonymousPipeImpl));

        private readonly PipeStream pipeStream;

        private StreamReader reader;

        private StreamWriter writer;

        internal string PipeId { get; }

        internal AnonymousPipeImpl(PipeStream pipeStream, string pipeId)
        {
            this.pipeStream = pipeStream;
            PipeId = pipeId;
        }

        /// <summary>
        /// After the child process has inherited the client handle, the server's own copy must be
        /// closed. Otherwise the pipe stays open from this side and never reports that the client
        /// has gone away.
        /// </summary>
        internal void DisposeLocalCopyOfClientHandle()
        {
            if (pipeStream is AnonymousPipeServerStream anonymousPipeServerStream)
            {
                anonymousPipeServerStream.DisposeLocalCopyOfClientHandle();
            }
        }

        public void WriteLines(IList<string> lines)
        {
            try
            {
                if (writer == null)
                {
                    writer = new StreamWriter(pipeStream);
                }

                // An empty string, or one containing a line break, ends the message early on the
                // reading side, because the reader stops at the first empty line.
                foreach (var item in lines)
                {
                    writer.WriteLine(item);
                }

                writer.WriteLine();
                writer.Flush();
                // Blocks until the other end has read everything written, so this call waits on
                // the peer.
                pipeStream.WaitForPipeDrain();
            }
            catch (Exception e) when (!ExceptionHandler.IsCritical(e))
            {
                logger.Warn(PipeId + " | Exception: " + e.Message);
            }
        }

        public IList<string> ReadLines()
        {
            var list = new List<string>();
            try
            {
                if (reader == null)
                {
                    reader = new StreamReader(pipeStream);
                }

                string text;
                // ReadLine returns null at end of stream, so a closed pipe also ends the loop and
                // returns whatever was collected. A message with no lines gives an empty list.
                while (!string.IsNullOrEmpty(text = reader.ReadLine()))
                {
                    list.Add(text);
                }

                return list;
            }
            catch (Exception e) when (!ExceptionHandler.IsCritical(e))
            {
                logger.Warn(PipeId + " | Exception: " + e.Message);
            }

            // null, unlike an empty list, signals that reading failed.
            return null;
        }

        protected virtual void Dispose(bool disposing)
        {
            try
            {
                // The reader and writer wrap the same pipe stream, so disposing either one closes
                // the stream too. The explicit stream dispose covers the case where neither was
                // ever created.
                reader?.Dispose();
                writer?.Dispose();
                pipeStream?.Dispose();
            }
            catch (Exception e) when (!ExceptionHandler.IsCritical(e))
            {
                logger.Warn(PipeId + " | Exception: " + e.Message);
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~AnonymousPipeImpl()
        {
            Dispose(false);
        }
    }
}
