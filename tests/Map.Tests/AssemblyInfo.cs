using Xunit;

// The hosts read configuration variables from the process environment and keep user settings and
// one MicroStation session per process, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
