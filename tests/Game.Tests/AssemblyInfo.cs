// The engine stand-in, the services singleton and the game state are static, so test classes
// run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
