// Stand-in for the cut-down Google.Protobuf runtime that the generated hot-fix messages use: the field codecs of its repeated fields.
extern alias wire;
using System;
using WireFormat = wire::Google.Protobuf.WireFormat;

namespace Google.Protobuf
{
    public static class FieldCodec
    {
        /// <summary>An int32 codec; a length-delimited tag means the list is written packed.</summary>
        public static FieldCodec<int> ForInt32(uint tag)
        {
            return new FieldCodec<int>(tag, true,
                input => input.ReadInt32(),
                (output, value) => output.WriteInt32(value),
                CodedOutputStream.ComputeInt32Size);
        }

        public static FieldCodec<T> ForMessage<T>(uint tag, MessageParser<T> parser) where T : IMessage
        {
            return new FieldCodec<T>(tag, false,
                input => { T message = parser.New(); input.ReadMessage(message); return message; },
                (output, value) => output.WriteMessage(value),
                value => CodedOutputStream.ComputeMessageSize(value));
        }
    }

    public sealed class FieldCodec<T>
    {
        internal readonly uint Tag;
        /// <summary>True for scalar values, which may come one per tag or as one packed block.</summary>
        internal readonly bool Packable;
        internal readonly Func<CodedInputStream, T> Read;
        internal readonly Action<CodedOutputStream, T> Write;
        /// <summary>The size of one value without its tag.</summary>
        internal readonly Func<T, int> Size;

        internal FieldCodec(uint tag, bool packable, Func<CodedInputStream, T> read, Action<CodedOutputStream, T> write, Func<T, int> size)
        {
            Tag = tag;
            Packable = packable;
            Read = read;
            Write = write;
            Size = size;
        }

        /// <summary>Whether a block under this tag holds packed values.</summary>
        internal bool IsPackedTag(uint tag)
        {
            return Packable && WireFormat.GetTagWireType(tag) == WireFormat.WireType.LengthDelimited;
        }
    }
}
