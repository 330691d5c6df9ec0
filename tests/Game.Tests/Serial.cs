// The game keeps its state in statics (scene manager, save data, input), so tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
