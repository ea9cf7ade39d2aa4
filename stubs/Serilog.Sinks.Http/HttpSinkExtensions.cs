// Replaces the package Serilog.Sinks.Http, which NuGet here lacks: posts log events to a URL in batches, as a JSON array.
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Serilog.Configuration;
using Serilog.Core;
using Serilog.Events;
using Serilog.Formatting.Json;

namespace Serilog
{
    public static class HttpSinkExtensions
    {
        public static LoggerConfiguration Http(this LoggerSinkConfiguration loggerConfiguration, string requestUri, int logEventsInBatchLimit)
        {
            return loggerConfiguration.Sink(new HttpSink(requestUri), new BatchingOptions { BatchSizeLimit = logEventsInBatchLimit });
        }
    }

    internal sealed class HttpSink : IBatchedLogEventSink
    {
        private static readonly HttpClient Client = new HttpClient();
        private readonly JsonFormatter _formatter = new JsonFormatter(closingDelimiter: ",", renderMessage: true);
        private readonly string _requestUri;

        public HttpSink(string requestUri)
        {
            _requestUri = requestUri;
        }

        public async Task EmitBatchAsync(IReadOnlyCollection<LogEvent> batch)
        {
            var json = new StringWriter();
            foreach (var logEvent in batch)
            {
                _formatter.Format(logEvent, json);
            }

            var content = new StringContent("[" + json.ToString().TrimEnd(',') + "]", Encoding.UTF8, "application/json");
            (await Client.PostAsync(_requestUri, content)).EnsureSuccessStatusCode();
        }

        public Task OnEmptyBatchAsync()
        {
            return Task.CompletedTask;
        }
    }
}
