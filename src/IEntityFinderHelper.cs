/*
 * Looks up an object by key through a supplied service provider.
 */
using System;

namespace Sysato;
public interface IEntityFinderHelper
{
    object Get(object key, IServiceProvider sp);
}
