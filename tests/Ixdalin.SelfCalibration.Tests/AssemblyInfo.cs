using Xunit;

// libgdiplus is not safe for fonts used from several threads at once, so the GDI+ tests run one by one.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
