using Xunit;

// Dialogs and the add-in's static state allow one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
