using Xunit;

// The logger, the game tables and the engine stand-in are process-wide: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
