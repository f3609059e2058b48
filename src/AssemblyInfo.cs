namespace DeepL.Views.Registry
{
    internal class AssemblyInfo
    {

    }
}
