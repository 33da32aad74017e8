/*
 * Contract for a timer job whose run receives a context holding an execution count and returns a
 * result carrying a sleep interval. The job also supplies a separate interval through
 * GetFailSleep.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Sysato.BackgroundTimer
{
    public interface ITimerJob
    {
        Task<TimerJobExecuteResult> Execute(TimerJobExecuteContext context, CancellationToken cancellationToken);

        TimeSpan GetFailSleep();
    }

    public class TimerJobExecuteContext
    {
        public int ExecuteTimes { get; set; }
    }

    public class TimerJobExecuteResult
    {
        /// <summary>
        /// Private, so instances can only be created through Next.
        /// </summary>
        private TimerJobExecuteResult(TimeSpan sleep)
        {
            Sleep = sleep;
        }

        public static TimerJobExecuteResult Next(TimeSpan sleep) => new TimerJobExecuteResult(sleep);

        public TimeSpan Sleep { get; set; }
    }
}
