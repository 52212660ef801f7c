using System;
using System.Linq;
using LCARS_Terminal;
using log4net;
using log4net.Appender;
using log4net.Core;
using log4net.Repository.Hierarchy;
using Xunit;

// The tests share log4net's one repository, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LCARS_Terminal.Tests
{
    // Plays the calling application, which configures log4net: a MemoryAppender on the root logger
    // at Warn. The entries' texts are hidden (README.md), so only their levels are checked.
    public class LoggerTests : IDisposable
    {
        private readonly Hierarchy hierarchy = (Hierarchy)LogManager.GetRepository(typeof(Logger).Assembly);
        private readonly MemoryAppender appender = new MemoryAppender();

        public LoggerTests()
        {
            hierarchy.ResetConfiguration();
            hierarchy.Root.Level = Level.Warn;
            hierarchy.Root.AddAppender(appender);
            hierarchy.Configured = true;
        }

        public void Dispose()
        {
            hierarchy.ResetConfiguration();
        }

        private Level[] Levels()
        {
            return appender.GetEvents().Select(e => e.Level).ToArray();
        }

        [Fact]
        public void WritesEntriesAtOrAboveTheThresholdAtTheirOwnLevel()
        {
            Logger.Debug("debug");
            Logger.Info("info {0}", 1);
            Logger.Log(LogLevel.Info, "info");
            Logger.Warn("warn");
            Logger.Error("error {0}", 2);
            Logger.Fatal("fatal");
            Logger.Log(LogLevel.Error, "error");
            Assert.Equal(new[] { Level.Warn, Level.Error, Level.Fatal, Level.Error }, Levels());
        }

        [Fact]
        public void ExceptionWritesTheTextAndTheExceptionAsErrors()
        {
            Logger.Exception(new InvalidOperationException("failed"), "while {0}", "testing");
            Assert.Equal(new[] { Level.Error, Level.Error }, Levels());
            appender.Clear();
            Logger.Exception(new InvalidOperationException("failed"));
            Assert.Equal(new[] { Level.Error }, Levels());
        }
    }
}
