using Xunit;

// The tests drive forms and sockets that share one process: run them one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
