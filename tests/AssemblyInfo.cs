using Xunit;

// The stand-in engine keeps engine-wide state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
