/*
 * Checks what loading and unloading an EntryPoint writes to the front log, which PluginLog prints
 * to standard output: the test plugin's start and stop lines, and the front log prefix that each
 * Serilog level gets.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace Plugin.Tests
{
    public class EntryPointTests
    {
        /// <summary>
        /// Captures console output across both the EntryPoint constructor and its Dispose, and
        /// returns only the non-empty lines.
        /// </summary>
        private static string[] FrontLogWhileLoaded(Action whileLoaded)
        {
            var output = new StringWriter();
            Console.SetOut(output);
            using (new EntryPoint())
            {
                whileLoaded();
            }

            return output.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
        }

        [Fact]
        public void LoadRunsTestPluginAndUnloadStopsIt()
        {
            Assert.Equal(new[] { "INFO TestPlugin started, version 0.1.68.7.", "INFO TestPlugin stopped.", "INFO Plugin stopped." }, FrontLogWhileLoaded(() => { }));
        }

        [Fact]
        public void FrontLogLevelFollowsSerilogLevel()
        {
            var exception = new InvalidOperationException("broken");
            var log = FrontLogWhileLoaded(() =>
            {
                Serilog.Log.Information("information");
                Serilog.Log.Warning("warning");
                Serilog.Log.Fatal("fatal");
                Serilog.Log.Error("error");
                Serilog.Log.Error(exception, "failed");
            });

            // Skip(1) drops the start line; the exception was never thrown, so it has no stack
            // trace and its ToString takes exactly one line after "ERROR failed".
            Assert.Equal(new[] { "INFO information", "WARN warning", "WARN fatal", "ERROR error", "ERROR failed", exception.ToString() }, log.Skip(1).Take(6));
        }
    }
}
