/*
 * Shared logging event id for HTTP access entries, created anew on each read.
 */
using Microsoft.Extensions.Logging;

namespace Sysato
{
    public static class EventIds
    {
        public static EventId HttpAccess => new EventId(1000, "http_access");
    }
}
