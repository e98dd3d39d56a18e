using System.IO;
using System.IO.Pipes;
using System.Threading.Tasks;
using Ixdalin.ST.SystemsDesigner.Runtime.Designer;
using Xunit;

namespace Ixdalin.ST.SystemsDesigner.Tests
{
    public class SingleInstanceTests
    {
        /// <summary>
        /// A second start (Program.Main, mutex already held) hands its project path to the running
        /// instance over the pipe; the listener here reads it as the first instance's pipe server does.
        /// </summary>
        [Fact]
        public void SecondInstanceHandsItsProjectPathToTheRunningOne()
        {
            string projectPath = Path.Combine(Path.GetTempPath(), "Plant 7.ssd");
            using (var firstInstance = new NamedPipeServerStream("IxdalinSystemsDesignerPipe", PipeDirection.In, 1,
                       PipeTransmissionMode.Byte, PipeOptions.Asynchronous))
            {
                Task connected = firstInstance.WaitForConnectionAsync();

                // flags are not handed over; the first non-flag argument is
                new SingleInstanceApplicationLauncher(null).NotifyFirstInstance(new[] { "-language", projectPath });

                Assert.True(connected.Wait(5000), "the second instance did not reach the running one");
                using (var reader = new StreamReader(firstInstance))
                {
                    Assert.Equal(projectPath, reader.ReadLine());
                }
            }
        }
    }
}
