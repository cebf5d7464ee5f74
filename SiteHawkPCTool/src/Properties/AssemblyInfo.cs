using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: AssemblyTitle("SiteHawkPCTool")]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: InternalsVisibleTo("SiteHawkPCTool.Tests")]
