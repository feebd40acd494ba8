// Stand-in for the cut-down Google.Protobuf runtime that the generated hot-fix messages use: its CodedInputStream; the wire format is handed on to the NuGet Google.Protobuf package.
extern alias wire;
using WireInput = wire::Google.Protobuf.CodedInputStream;

namespace Google.Protobuf
{
    public sealed class CodedInputStream
    {
        private readonly WireInput input;

        internal CodedInputStream(byte[] data)
        {
            input = new WireInput(data);
        }

        /// <summary>The tag last returned by ReadTag.</summary>
        internal uint LastTag { get; private set; }

        internal bool IsAtEnd { get { return input.IsAtEnd; } }

        /// <summary>The next tag, or 0 at the end of the input.</summary>
        public uint ReadTag()
        {
            LastTag = input.ReadTag();
            return LastTag;
        }

        public void SkipLastField() { input.SkipLastField(); }
        public int ReadInt32() { return input.ReadInt32(); }
        public long ReadInt64() { return input.ReadInt64(); }
        public string ReadString() { return input.ReadString(); }
        public bool ReadBool() { return input.ReadBool(); }

        /// <summary>Merges a length-delimited message into message.</summary>
        public void ReadMessage(IMessage message)
        {
            message.MergeFrom(ReadLengthDelimited());
        }

        /// <summary>A new input over the next length-delimited block.</summary>
        internal CodedInputStream ReadLengthDelimited()
        {
            return new CodedInputStream(input.ReadBytes().ToByteArray());
        }
    }
}
