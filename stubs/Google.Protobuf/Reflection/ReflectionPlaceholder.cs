// Stand-in for the cut-down Google.Protobuf runtime that the generated hot-fix messages use: a placeholder so its Google.Protobuf.Reflection namespace (the pbr alias) exists.
namespace Google.Protobuf.Reflection
{
    internal static class ReflectionPlaceholder
    {
    }
}
