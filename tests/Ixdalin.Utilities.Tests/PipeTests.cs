using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;
using Ixdalin.Utilities.Facades;
using Ixdalin.Utilities.Pipes;
using Xunit;

namespace Ixdalin.Utilities.Tests
{
    public class PipeTests
    {
        /// <summary>
        /// Records the start of the child and starts none, so the parent keeps the client handles open (in a real
        /// start the child inherits them); the test then plays the child in this process with the same arguments.
        /// </summary>
        private class RecordingEnvironment : IEnvironmentFacade
        {
            public ProcessStartInfo Started;

            public IProcess Start(ProcessStartInfo startInfo)
            {
                Started = startInfo;
                return null;
            }

            public IFileInfo GetFileInfo(string fullPath) => throw new NotSupportedException();
            public bool FileExists(string path) => throw new NotSupportedException();
            public void PlayExclamation() => throw new NotSupportedException();
            public IProcess[] GetProcesses() => throw new NotSupportedException();
            public Task RunTaskAsync(Action action) => throw new NotSupportedException();
            public IProcess StartPipeClientProcess(string executablePath, IPipeWriter serverToClientPipe, IPipeReader clientToServerPipe) => throw new NotSupportedException();
            public IMutex CreateMutex(bool initiallyOwned, string name) => throw new NotSupportedException();
        }

        [Fact]
        public void ParentAndChildExchangeMessagesOverThePipesNamedOnTheChildsCommandLine()
        {
            var environment = new RecordingEnvironment();
            using (var toChild = PipeHandlerCreator.CreateServerWriter())
            using (var fromChild = PipeHandlerCreator.CreateServerReader())
            {
                Assert.Null(PipeHandlerCreator.StartPipeClientProcess(environment, "child.exe", toChild, fromChild));

                // The child side, as TryCreatePipeClientsFromCommandLine reads it from its command line.
                var options = new CmdLineArguments(environment.Started.Arguments.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)).Options;
                using (var childReader = PipeHandlerCreator.CreateClientReader(options[PipeDefinitions.ServerToClientPipeIdTag]))
                using (var childWriter = PipeHandlerCreator.CreateClinetWriter(options[PipeDefinitions.ClientToServerPipeIdTag]))
                {
                    var child = Task.Run(() =>
                    {
                        var request = childReader.ReadLines();
                        var next = childReader.ReadLines();
                        childWriter.WriteLines(new List<string> { "echo " + request.Count, request[1], next[0] });
                    });

                    toChild.WriteLines(new List<string> { "first", "second" });
                    toChild.WriteLines(new List<string> { "third" });
                    var answer = fromChild.ReadLines();

                    Assert.True(child.Wait(10000));
                    Assert.Equal(new[] { "echo 2", "second", "third" }, answer);
                }
            }
        }
    }
}
