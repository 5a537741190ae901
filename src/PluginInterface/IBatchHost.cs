/*
 * Host side of batch runs: it takes four task event callbacks and runs a job file.
 */
using PluginInterface.Batch;

namespace PluginInterface
{
    public interface IBatchHost
    {
        void SetEvents(BatchTaskEvent UpdateEvent, BatchTaskEvent StartEvent, BatchTaskEvent DoneEvent, BatchTaskEvent AbortedEvent);
        void RunJob(string fileName);
    }
}
