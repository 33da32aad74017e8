/*
 * Routes Serilog through MoonlitSerilogLoggerProvider into an in-memory sink. Checks which scope
 * states become JSON entries in the Scope property: anonymous objects and LoggingContext
 * subclasses do, plain strings do not. The logged message itself stays unchanged.
 */
using Microsoft.Extensions.Logging;
using Moonlit.Logging;
using Serilog;
using Serilog.Core;
using Serilog.Events;
using Serilog.Extensions.Logging;
using Sysato.Logging;
using Xunit;

namespace Sysato.Tests;

public class ListSink : ILogEventSink
{
    public List<LogEvent> Events { get; } = [];

    public void Emit(LogEvent logEvent) => Events.Add(logEvent);
}

public class RequestContext : LoggingContext
{
    public string RequestId { get; set; } = "r1";
}

public class LoggingTests
{
    private readonly ListSink _sink = new();

    private readonly Microsoft.Extensions.Logging.ILogger _logger;

    public LoggingTests()
    {
        var serilog = new LoggerConfiguration().WriteTo.Sink(_sink).CreateLogger();
        // With dispose: true, the Serilog provider takes over disposing the Serilog logger.
        var factory = new LoggerFactory([new MoonlitSerilogLoggerProvider(new SerilogLoggerProvider(serilog, dispose: true))]);
        _logger = factory.CreateLogger("orders");
    }

    private string[] LogInScope<TState>(TState state)
    {
        using (_logger.BeginScope(state))
        {
            _logger.LogInformation("inside");
        }

        // Reads the Scope property of the latest event as a sequence of scalar texts. If the event
        // has no scope, it returns an empty array.
        return _sink.Events.Last().Properties.TryGetValue("Scope", out var scope)
            ? ((SequenceValue)scope).Elements.Select(x => ((ScalarValue)x).Value.ToString()).ToArray()
            : [];
    }

    [Fact]
    public void OnlyContextsAndAnonymousObjectsOpenJsonScopes()
    {
        Assert.Equal(["{\"OrderId\":5}"], LogInScope(new { OrderId = 5 }));
        // A plain string opens no scope entry at all.
        Assert.Empty(LogInScope("plain text"));
        Assert.Equal(["{\"RequestId\":\"r1\"}"], LogInScope(new RequestContext()));
        Assert.Equal("inside", _sink.Events.Last().RenderMessage());
    }
}
