using Xunit;

// Mono's Windows Forms sets up its X11 connection once per process and crashes when test classes
// open windows from several threads at once, so the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
