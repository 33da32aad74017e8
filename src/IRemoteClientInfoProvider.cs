/*
 * Contract that exposes a single IPAddress through GetReportAddress.
 */
using System.Net;

namespace Sysato;


public interface IRemoteClientInfoProvider
{
    IPAddress GetReportAddress();
}
