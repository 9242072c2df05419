using System.Runtime.CompilerServices;

// The tests under tests/PerformanceTests.Tests drive the internal members Form1 uses.
[assembly: InternalsVisibleTo("PerformanceTests.Tests")]
