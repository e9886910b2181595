// Replacement for Sentry.Serilog (not served): a Serilog sink that hands on to the Sentry SDK.
using System;
using Serilog;
using Serilog.Configuration;
using Serilog.Core;
using Serilog.Events;

namespace Sentry.Serilog
{
    public sealed class SentrySerilogOptions : SentryOptions
    {
        /// <summary>
        /// Both levels default to Verbose in this stub, so when left unset they capture and
        /// breadcrumb everything; Sentry.Serilog defaults breadcrumbs to Information and events to
        /// Error.
        /// </summary>
        public LogEventLevel MinimumBreadcrumbLevel { get; set; }
        public LogEventLevel MinimumEventLevel { get; set; }
    }

    public static class SentrySinkExtensions
    {
        public static LoggerConfiguration Sentry(this LoggerSinkConfiguration writeTo, Action<SentrySerilogOptions> configure)
        {
            var options = new SentrySerilogOptions();
            configure(options);
            return writeTo.Sink(new SentrySink(options));
        }
    }

    public sealed class SentrySink : ILogEventSink, IDisposable
    {
        private readonly SentrySerilogOptions options;

        public SentrySink(SentrySerilogOptions options)
        {
            this.options = options;
            SentrySdk.Init(options);
        }

        public void Emit(LogEvent logEvent)
        {
            var message = logEvent.RenderMessage();
            if (logEvent.Level >= options.MinimumEventLevel) {
                SentrySdk.CaptureEvent(new SentryEvent(logEvent.Exception) {
                    Message = message,
                    Level = (SentryLevel)Math.Max(0, (int)logEvent.Level - 1)
                });
            }
            if (logEvent.Level >= options.MinimumBreadcrumbLevel) {
                SentrySdk.AddBreadcrumb(message);
            }
        }

        public void Dispose()
        {
            SentrySdk.Close();
        }
    }
}
