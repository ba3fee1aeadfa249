using Xunit;

// The stand-in engine is one set of statics (frame loop, live objects, save folder): tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
