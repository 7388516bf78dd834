/*
 * Maps a message body element (tag 4362) to six optional fields and back, and defines a total
 * order over them. The constructor reads each known child tag, parsing the numeric ones and
 * reading truncation as an integer flag; unknown tags are skipped. ToItem emits only fields that
 * have a value, always in the same fixed order, formatting numbers with the invariant culture so
 * they parse back unchanged. CompareTo walks the fields in declaration order and the first
 * difference decides, with an absent value sorting before a present one.
 */
using TalveLor;

namespace A
{
    using System;
    using System.Globalization;

    internal sealed class MessageBody : IComparable<MessageBody>
    {
        /// <summary>
        /// Each field stays null when its tag is missing; the numeric fields are also null when
        /// their tag has no text.
        /// </summary>
        internal uint? Type;
        internal uint? EstimatedDataSize;
        internal bool? Truncated;
        internal string Data;
        internal uint? Part;
        internal string Preview;

        internal MessageBody(WbxmlNode item)
        {
            foreach(WbxmlNode ol in item.Children)
            {
                // If a tag appears more than once, the last occurrence overwrites the earlier
                // ones.
                switch(ol.Tag)
                {
                    case 4358:
                    {
                        // uint.Parse throws FormatException or OverflowException on text that is
                        // not a non-negative integer in range, such as "-1", and the exception
                        // leaves the constructor.
                        Type = ol.Text != null ? uint.Parse(ol.Text) : new uint?();
                        continue;
                    }
                    case 4364:
                    {
                        EstimatedDataSize = ol.Text != null ? uint.Parse(ol.Text) : new uint?();
                        continue;
                    }
                    case 4365:
                    {
                        // A tag with no text counts as truncated; otherwise any nonzero integer
                        // means true, so "2" gives true and "0" gives false, while non-integer
                        // text throws.
                        Truncated = ol.Text == null || Int32.Parse(ol.Text) != 0;
                        continue;
                    }
                    case 4363:
                    {
                        Data = ol.Text;
                        continue;
                    }
                    case 5137:
                    {
                        Part = ol.Text != null ? uint.Parse(ol.Text) : new uint?();
                        continue;
                    }
                    case 4376:
                    {
                        Preview = ol.Text;
                        continue;
                    }
                }
            }
        }

        public MessageBody()
        {
        }

        public WbxmlNode ToItem()
        {
            // Children are written in this fixed order whatever order they were read in.
            WbxmlNode item = new WbxmlNode(4362);
            if(Type.HasValue)
            {
                WbxmlNode subItem = new WbxmlNode(4358);
                subItem.Text = Type.Value.ToString(CultureInfo.InvariantCulture);
                item.Add(subItem);
            }
            if(EstimatedDataSize.HasValue)
            {
                WbxmlNode subItem = new WbxmlNode(4364);
                subItem.Text = EstimatedDataSize.Value.ToString(CultureInfo.InvariantCulture);
                item.Add(subItem);
            }
            if(Truncated.HasValue)
            {
                WbxmlNode subItem = new WbxmlNode(4365);
                // Written as "1" or "0", which the constructor reads back as the same value.
                subItem.Text = Truncated.Value ? "1" : "0";
                item.Add(subItem);
            }
            if(Data != null)
            {
                WbxmlNode subItem = new WbxmlNode(4363);
                subItem.Text = Data;
                item.Add(subItem);
            }
            if(Part.HasValue)
            {
                WbxmlNode subItem = new WbxmlNode(5137);
                subItem.Text = Part.Value.ToString(CultureInfo.InvariantCulture);
                item.Add(subItem);
            }
            if(Preview != null)
            {
                WbxmlNode subItem = new WbxmlNode(4376);
                subItem.Text = Preview;
                item.Add(subItem);
            }
            return item;
        }

        public int CompareTo(MessageBody other)
        {
            // Type is the most significant key. Example: Type 1 vs Type 2 returns -1 even if every
            // later field would order the other way.
            if(!Type.HasValue && other.Type.HasValue)
                return -1;
            if(Type.HasValue && !other.Type.HasValue)
                return 1;
            if(Type.HasValue && other.Type.HasValue)
            {
                if(Type < other.Type)
                    return -1;
                if(Type > other.Type)
                    return 1;
            }
            if(!EstimatedDataSize.HasValue && other.EstimatedDataSize.HasValue)
                return -1;
            if(EstimatedDataSize.HasValue && !other.EstimatedDataSize.HasValue)
                return 1;
            if(EstimatedDataSize.HasValue && other.EstimatedDataSize.HasValue)
            {
                if(EstimatedDataSize < other.EstimatedDataSize)
                    return -1;
                if(EstimatedDataSize > other.EstimatedDataSize)
                    return 1;
            }
            if(!Truncated.HasValue && other.Truncated.HasValue)
                return -1;
            if(Truncated.HasValue && !other.Truncated.HasValue)
                return 1;
            // Between two present flags, false sorts before true.
            if(Truncated.HasValue && other.Truncated.HasValue)
            {
                if(other.Truncated.Value && !Truncated.Value)
                    return -1;
                if(Truncated.Value && !other.Truncated.Value)
                    return 1;
            }
            if(Data == null && other.Data != null)
                return -1;
            if(Data != null && other.Data == null)
                return 1;
            if(Data != null && other.Data != null)
            {
                // Ordinal comparison orders by UTF-16 code unit, so "B" (0x42) sorts before "a"
                // (0x61) regardless of culture.
                int stringComparison = String.Compare(Data, other.Data, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
                if(stringComparison < 0)
                    return -1;
                if(stringComparison > 0)
                    return 1;
            }
            if(!Part.HasValue && other.Part.HasValue)
                return -1;
            if(Part.HasValue && !other.Part.HasValue)
                return 1;
            if(Part.HasValue && other.Part.HasValue)
            {
                if(Part < other.Part)
                    return -1;
                if(Part > other.Part)
                    return 1;
            }
            if(Preview == null && other.Preview != null)
                return -1;
            if(Preview != null && other.Preview == null)
                return 1;
            if(Preview != null && other.Preview != null)
            {
                int stringComparison = String.Compare(Preview, other.Preview, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
                if(stringComparison < 0)
                    return -1;
                if(stringComparison > 0)
                    return 1;
            }
            // Reached only when every field is absent on both sides or equal.
            return 0;
        }
    }
}
