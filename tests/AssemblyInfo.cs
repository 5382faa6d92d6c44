using Xunit;

// Each client test runs its own client process with its own device and ports, so the test classes
// run side by side; the client mostly waits for its frames, so more of them than there are cores.
[assembly: CollectionBehavior(MaxParallelThreads = 8)]

/// <summary>
/// The tests that set the process-wide logger run by themselves, after the others.
/// </summary>
[CollectionDefinition("Process-wide", DisableParallelization = true)]
public class ProcessWide
{
}
