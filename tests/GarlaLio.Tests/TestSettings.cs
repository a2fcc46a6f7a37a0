// The program's singletons (WpSingleton, the settings manager) are shared by all tests of this assembly, so its tests
// run one after another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
