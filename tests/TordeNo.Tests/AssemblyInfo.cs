// The program keeps its state in statics (g, ServiceManager, FileIO): tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
