using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

[assembly: GuidAttribute("657691D1-C760-48B9-9A5E-7F97599BC0D4")]
[assembly: ComVisibleAttribute(false)]
[assembly: AssemblyVersionAttribute("1.0.4.4")]
[assembly: AssemblyTitleAttribute("MinoTia")]
[assembly: AssemblyTrademarkAttribute("")]
[assembly: AssemblyFileVersionAttribute("1.0.4.4")]
[assembly: AssemblyConfigurationAttribute("")]
[assembly: AssemblyDescriptionAttribute("")]
[assembly: AssemblyProductAttribute("MinoTia")]
[assembly: InternalsVisibleToAttribute("MinoTiaDesigners")]
[assembly: InternalsVisibleToAttribute("MinoTia.Tests")]
[assembly: AssemblyCompanyAttribute("Cyterix Pty. Ltd.")]
