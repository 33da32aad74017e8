/*
 * Timer job contract: runs with a context and cancellation token, and reports how long to sleep
 * after a failure.
 */
using System;
using System.Threading.Tasks;

namespace Sysato.TimerJob;
public interface ITimerJob
{
    Task<TimerJobExecuteResult> Execute(TimerJobExecuteContext context, CancellationToken cancellationToken);

    TimeSpan GetFailSleep();
}
