/*
 * Wraps another ILogger, passing Log and IsEnabled through unchanged, and filters which scope
 * states reach it. BeginScope opens a real scope, with the state wrapped in a JsonScope, only when
 * the state type is a LoggingContext or compiler-generated, as anonymous types are. Any other
 * state gets a NullDispose. The decision is made once per state type and cached in a static
 * dictionary shared by all instances.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Microsoft.Extensions.Logging;
using Moonlit;
using Moonlit.Logging;

namespace Sysato.Logging
{
    internal class MoonlitSerilogLogger : ILogger
    {
        private static ConcurrentDictionary<Type, bool> _knownTypes = new ConcurrentDictionary<Type, bool>();

        private readonly ILogger _loggerImpl;

        public MoonlitSerilogLogger(ILogger loggerImpl)
        {
            _loggerImpl = loggerImpl;
        }
        public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception, Func<TState, Exception, string> formatter)
        {
            _loggerImpl.Log(logLevel, eventId, state, exception, formatter);
        }

        public bool IsEnabled(LogLevel logLevel)
        {
            return _loggerImpl.IsEnabled(logLevel);
        }

        public IDisposable BeginScope<TState>(TState state)
        {
            // Under concurrency GetOrAdd may call OpensScope more than once for a type, but the
            // result depends only on the type, so the values agree.
            if (_knownTypes.GetOrAdd(typeof(TState), this.OpensScope))
            {
                return _loggerImpl.BeginScope(new JsonScope(state));
            }
            return new NullDispose();
        }

        private bool OpensScope(Type stateType)
        {
            if (typeof(LoggingContext).IsAssignableFrom(stateType))
                return true;
            if (stateType.GetTypeInfo().GetCustomAttributes(typeof(CompilerGeneratedAttribute)).Any())
                return true;
            return false;
        }
    }
}
