// Stand-in for the cut-down Google.Protobuf runtime that the generated hot-fix messages use: its RepeatedField<T>.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Google.Protobuf.Collections
{
    public sealed class RepeatedField<T> : IEnumerable<T>
    {
        private readonly List<T> items = new List<T>();

        public int Count { get { return items.Count; } }

        /// <summary>
        /// Only a getter here; the library's RepeatedField also lets an entry be set through the
        /// indexer.
        /// </summary>
        public T this[int index] { get { return items[index]; } }

        public void Add(T item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
            items.Add(item);
        }

        public IEnumerator<T> GetEnumerator() { return items.GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

        /// <summary>Appends the entries under the tag just read: one value, or a packed block of them.</summary>
        public void AddEntriesFrom(CodedInputStream input, FieldCodec<T> codec)
        {
            if (codec.IsPackedTag(input.LastTag))
            {
                CodedInputStream block = input.ReadLengthDelimited();
                while (!block.IsAtEnd)
                {
                    Add(codec.Read(block));
                }
            }
            else
            {
                // Reads a single value per call, whereas the library keeps reading values while
                // the next tag repeats this same field.
                Add(codec.Read(input));
            }
        }

        /// <summary>Writes nothing when empty; else one packed block, or a tag and value per entry.</summary>
        public void WriteTo(CodedOutputStream output, FieldCodec<T> codec)
        {
            if (items.Count == 0)
            {
                return;
            }
            if (codec.IsPackedTag(codec.Tag))
            {
                output.WriteTag(codec.Tag);
                output.WriteLength(DataSize(codec));
                foreach (T item in items)
                {
                    codec.Write(output, item);
                }
                return;
            }
            foreach (T item in items)
            {
                output.WriteTag(codec.Tag);
                codec.Write(output, item);
            }
        }

        /// <summary>The bytes WriteTo writes.</summary>
        public int CalculateSize(FieldCodec<T> codec)
        {
            if (items.Count == 0)
            {
                return 0;
            }
            int tagSize = CodedOutputStream.ComputeTagSize(codec.Tag);
            if (codec.IsPackedTag(codec.Tag))
            {
                return tagSize + CodedOutputStream.ComputeLengthDelimitedSize(DataSize(codec));
            }
            return items.Count * tagSize + DataSize(codec);
        }

        private int DataSize(FieldCodec<T> codec)
        {
            int size = 0;
            foreach (T item in items)
            {
                size += codec.Size(item);
            }
            return size;
        }
    }
}
