using System.Runtime.CompilerServices;

// The One-Wire and time meter classes are internal; the tests and the example use them.
[assembly: InternalsVisibleTo("ServiceApplication.Tests")]
[assembly: InternalsVisibleTo("ServiceExample")]
