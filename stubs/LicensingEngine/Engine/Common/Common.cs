// Stand-in for the licensing engine: a small working replacement written from this project's callers (see README).
using System.Threading.Tasks;

namespace NationalInstruments.LicenseManagement.Engine.Common
{
    public static class TaskExtensions
    {
        /// <summary>
        /// Marks a task that is deliberately not awaited; its failure is logged.
        /// </summary>
        public static void IgnoreAwaitTag(this Task task)
        {
            task.ContinueWith(
                failed => Logger.LogException("An unobserved task failed. Details: {0}", failed.Exception),
                TaskContinuationOptions.OnlyOnFaulted);
        }
    }

    /// <summary>
    /// Which evaluations of a licence can still be started.
    /// </summary>
    public class DemoInfo
    {
        private readonly bool initialDemoAvailable;

        internal DemoInfo(bool initialDemoAvailable)
        {
            this.initialDemoAvailable = initialDemoAvailable;
        }

        public bool IsInitialDemoAvailable()
        {
            return initialDemoAvailable;
        }

        /// <summary>
        /// Extending an evaluation needs a code from the activation server, which the stand-in
        /// never gives.
        /// </summary>
        public bool IsExtendedDemoAvailable()
        {
            return false;
        }
    }
}
