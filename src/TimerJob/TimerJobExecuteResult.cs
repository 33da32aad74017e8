/*
 * Tells a timer job runner either to sleep for a given time before the next run or to stop.
 */
using System;

namespace Sysato.TimerJob
{
    public class TimerJobExecuteResult
    {
        public static TimerJobExecuteResult Next(TimeSpan sleep)
        {
            return new TimerJobExecuteResult(sleep);
        }

        /// <summary>
        /// A stop result leaves Sleep at zero.
        /// </summary>
        public static TimerJobExecuteResult Stop()
        {
            return new TimerJobExecuteResult
            {
                IsStoped = true
            };
        }

        /// <summary>
        /// The constructors are private, so instances come only from Next and Stop.
        /// </summary>
        private TimerJobExecuteResult(TimeSpan sleep)
    {
        Sleep = sleep;
    }

        private TimerJobExecuteResult()
        {

        }
        public bool IsStoped { get; set; }

        public TimeSpan Sleep { get; set; }
    }
}
