[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Registry.Tests")]

namespace DeepL.Views.Registry
{
    internal class AssemblyInfo
    {

    }
}
