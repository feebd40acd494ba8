// Stand-in for the cut-down Google.Protobuf runtime that the generated hot-fix messages use: its non-generic IMessage.
namespace Google.Protobuf
{
    public interface IMessage
    {
        void MergeFrom(CodedInputStream input);
        void WriteTo(CodedOutputStream output);
        int CalculateSize();
    }
}
