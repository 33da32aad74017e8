/*
 * Hands out MoonlitSerilogLogger around the loggers of a wrapped provider, such as Serilog's, so
 * that a program's LoggerFactory filters log scopes through it.
 */
using System;
using Microsoft.Extensions.Logging;

namespace Sysato.Logging
{
    public class MoonlitSerilogLoggerProvider : ILoggerProvider
    {
        private readonly ILoggerProvider _loggerProviderImpl;

        public MoonlitSerilogLoggerProvider(ILoggerProvider loggerProviderImpl)
        {
            _loggerProviderImpl = loggerProviderImpl;
        }

        public ILogger CreateLogger(string categoryName)
        {
            return new MoonlitSerilogLogger(_loggerProviderImpl.CreateLogger(categoryName));
        }

        public void Dispose()
        {
            _loggerProviderImpl.Dispose();
        }
    }
}
