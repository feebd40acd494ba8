// Stand-in for the cut-down Google.Protobuf runtime that the generated hot-fix messages use: MessageParser<T> over the non-generic IMessage.
using System;

namespace Google.Protobuf
{
    public sealed class MessageParser<T> where T : IMessage
    {
        private readonly Func<T> factory;

        public MessageParser(Func<T> factory)
        {
            this.factory = factory;
        }

        /// <summary>A new message from the factory, merged from the whole of data.</summary>
        public T ParseFrom(byte[] data)
        {
            ProtoPreconditions.CheckNotNull(data, "data");
            T message = factory();
            message.MergeFrom(new CodedInputStream(data));
            return message;
        }

        internal T New()
        {
            return factory();
        }
    }
}
