using System;
using System.Collections.Generic;
using System.IO;
using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.CrossCutting;
using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Services;
using Xunit;

namespace Ixdalin.ST.SystemsDesigner.AutoCadPlugin.CrossCutting.Tests
{
    public class FileServiceTests
    {
        class RecordingLog : ILogService
        {
            public List<string> Errors { get; } = new List<string>();
            public ILogService Error(Exception exception, string message) { Errors.Add(message); return this; }
            public ILogService Error(string message) { Errors.Add(message); return this; }
            public ILogService Info(string message) => this;
            public ILogService Warning(string message) => this;
            public ILogService LogAction(string action) => this;
            public ILogService LogAction() => this;
        }

        [Fact]
        public void ReadTextFile_reads_beside_the_plugin_and_reports_a_missing_file_as_text()
        {
            var log = new RecordingLog();
            var service = new FileService(log);
            var folder = Path.GetDirectoryName(typeof(FileService).Assembly.Location);
            File.WriteAllText(Path.Combine(folder, "about-test.txt"), "licence text");

            Assert.Equal("licence text", service.ReadTextFile("about-test.txt"));
            Assert.Equal("File 'missing.txt' was not found.", service.ReadTextFile("missing.txt"));
            Assert.Single(log.Errors);
        }
    }
}
