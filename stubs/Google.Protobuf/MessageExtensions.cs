// Stand-in for the cut-down Google.Protobuf runtime that the generated hot-fix messages use: writing a message to a Stream; the wire format is handed on to the NuGet Google.Protobuf package.
using System.IO;

namespace Google.Protobuf
{
    public static class MessageExtensions
    {
        public static void WriteTo(this IMessage message, Stream output)
        {
            ProtoPreconditions.CheckNotNull(message, "message");
            ProtoPreconditions.CheckNotNull(output, "output");
            CodedOutputStream coded = new CodedOutputStream(output);
            message.WriteTo(coded);
            coded.Flush();
        }
    }
}
