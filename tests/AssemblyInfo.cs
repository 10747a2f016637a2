using Xunit;

// The tests share one licence store (LICENSE_STORE) and WinForms state: run them one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
