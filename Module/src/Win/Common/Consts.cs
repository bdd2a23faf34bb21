/*
 * Framework version strings; as consts they are compiled into each assembly that uses them.
 */
namespace Win.Common
{
    public static class Consts
    {
        public const string FrameworkVersion = "1.0.0.0";
        public const string FrameworkFileAssemblyVersion = "1.0.0.1";
    }
}
