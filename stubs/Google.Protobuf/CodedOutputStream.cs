// Stand-in for the cut-down Google.Protobuf runtime that the generated hot-fix messages use: its CodedOutputStream; the wire format is handed on to the NuGet Google.Protobuf package.
extern alias wire;
using System.IO;
using WireOutput = wire::Google.Protobuf.CodedOutputStream;

namespace Google.Protobuf
{
    public sealed class CodedOutputStream
    {
        private readonly WireOutput output;

        internal CodedOutputStream(Stream stream)
        {
            output = new WireOutput(stream);
        }

        public void WriteRawTag(byte tag) { output.WriteRawTag(tag); }
        public void WriteInt32(int value) { output.WriteInt32(value); }
        public void WriteInt64(long value) { output.WriteInt64(value); }
        public void WriteString(string value) { output.WriteString(value); }
        public void WriteBool(bool value) { output.WriteBool(value); }

        /// <summary>Writes the message's size, then the message.</summary>
        public void WriteMessage(IMessage value)
        {
            output.WriteLength(value.CalculateSize());
            value.WriteTo(this);
        }

        public static int ComputeInt32Size(int value) { return WireOutput.ComputeInt32Size(value); }
        public static int ComputeInt64Size(long value) { return WireOutput.ComputeInt64Size(value); }
        public static int ComputeStringSize(string value) { return WireOutput.ComputeStringSize(value); }

        /// <summary>The message's size with its length prefix.</summary>
        public static int ComputeMessageSize(IMessage value)
        {
            return ComputeLengthDelimitedSize(value.CalculateSize());
        }

        internal void WriteTag(uint tag) { output.WriteTag(tag); }
        internal void WriteLength(int length) { output.WriteLength(length); }
        internal void Flush() { output.Flush(); }

        internal static int ComputeTagSize(uint tag) { return WireOutput.ComputeRawVarint32Size(tag); }

        internal static int ComputeLengthDelimitedSize(int length)
        {
            return WireOutput.ComputeLengthSize(length) + length;
        }
    }
}
