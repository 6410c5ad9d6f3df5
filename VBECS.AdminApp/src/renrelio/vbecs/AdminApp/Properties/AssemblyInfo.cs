using System.Reflection;
using System.Runtime.CompilerServices;

// The logon compares this version with the repository's VBECS build.
[assembly: AssemblyTitle("VBECS Administrator")]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: InternalsVisibleTo("VBECS.AdminApp.Tests")]
