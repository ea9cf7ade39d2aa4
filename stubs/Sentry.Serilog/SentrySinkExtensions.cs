// Replaces the package Sentry.Serilog, which NuGet here lacks: a Serilog sink that reports to Sentry through the Sentry SDK.
using System;
using Sentry;
using Serilog.Configuration;
using Serilog.Core;
using Serilog.Events;

namespace Serilog
{
    public static class SentrySinkExtensions
    {
        public static LoggerConfiguration Sentry(this LoggerSinkConfiguration loggerConfiguration, Action<SentrySerilogOptions> configureOptions)
        {
            var options = new SentrySerilogOptions();
            configureOptions(options);
            SentrySdk.Init(options);
            return loggerConfiguration.Sink(new SentrySink(options));
        }
    }

    public class SentrySerilogOptions : SentryOptions
    {
        /// <summary>
        /// Verbose by default here; Sentry.Serilog defaults to Information.
        /// </summary>
        public LogEventLevel MinimumBreadcrumbLevel { get; set; }

        /// <summary>
        /// Verbose by default here, so every event is captured; Sentry.Serilog defaults to Error.
        /// </summary>
        public LogEventLevel MinimumEventLevel { get; set; }
    }

    internal sealed class SentrySink : ILogEventSink, IDisposable
    {
        private readonly SentrySerilogOptions _options;

        public SentrySink(SentrySerilogOptions options)
        {
            _options = options;
        }

        public void Emit(LogEvent logEvent)
        {
            var message = logEvent.RenderMessage();
            // Serilog's levels run from Verbose (0), Sentry's from Debug (0), breadcrumbs' from Debug (-1), all up to Fatal.
            var level = Math.Max((int)logEvent.Level, 1) - 1;
            if (logEvent.Level >= _options.MinimumEventLevel)
            {
                SentrySdk.CaptureEvent(new SentryEvent(logEvent.Exception) { Message = message, Level = (SentryLevel)level });
            }

            if (logEvent.Level >= _options.MinimumBreadcrumbLevel)
            {
                SentrySdk.AddBreadcrumb(message, level: (BreadcrumbLevel)(level - 1));
            }
        }

        public void Dispose()
        {
            SentrySdk.Close();
        }
    }
}
