using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[assembly: AssemblyTitle("Multi Export")]
[assembly: AssemblyProduct("Multi Export")]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]
[assembly: ComVisible(false)]
// ExportConnector.Id reads this attribute.
[assembly: Guid("6F0C2D57-3B8A-4E61-9C2F-1A7D5E0B4C93")]
[assembly: InternalsVisibleTo("TaltaZa.Tests")]
