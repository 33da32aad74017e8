/*
 * Tells a timer job how many times it has executed.
 */
namespace Sysato.TimerJob
{
    public class TimerJobExecuteContext
    {
        public int ExecuteTimes { get; set; }
    }
}
