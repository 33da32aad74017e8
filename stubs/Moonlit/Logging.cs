/*
 * Stands in for the Moonlit framework, which no registry serves: the log scope states that
 * src/Logging uses.
 */
using System.Text.Json;

namespace Moonlit.Logging
{
    /// <summary>
    /// Base class for states that open a log scope.
    /// </summary>
    public abstract class LoggingContext
    {
    }

    /// <summary>
    /// A scope state that shows itself as the JSON of the state it wraps.
    /// </summary>
    public class JsonScope
    {
        private readonly object _state;

        public JsonScope(object state)
        {
            _state = state;
        }

        public override string ToString()
        {
            return JsonSerializer.Serialize(_state);
        }
    }
}
