using Xunit;

// The game's singletons and the scene are static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
