// Stand-in for the OpenCvSharp.Extensions namespace (its package is not served here); the program
// uses nothing of it, so the namespace alone is given.
namespace OpenCvSharp.Extensions
{
    internal static class Placeholder
    {
    }
}
