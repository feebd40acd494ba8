// Stand-in for the cut-down Google.Protobuf runtime that the generated hot-fix messages use: the null check their string setters call.
using System;

namespace Google.Protobuf
{
    public static class ProtoPreconditions
    {
        public static T CheckNotNull<T>(T value, string name) where T : class
        {
            if (value == null)
            {
                throw new ArgumentNullException(name);
            }
            return value;
        }
    }
}
