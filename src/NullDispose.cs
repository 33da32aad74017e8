/*
 * Disposable that does nothing, for places needing an IDisposable.
 */
using System;

namespace Sysato
{
    public class NullDispose : IDisposable
    {
        public void Dispose()
        {
        }
    }
}
