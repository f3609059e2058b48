[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Registry.Tests")]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Registry.Example")]

namespace DeepL.Views.Registry
{
    internal class AssemblyInfo
    {

    }
}
