using System;
using System.Globalization;
using TalveLor;

namespace A {
#pragma warning disable CS0660, CS0661
    /// <summary>
    /// One record held as nullable fields keyed by tag numbers. Null means the tag was absent. ToNode()
    /// leaves null fields out, so a null field is still null after a write and a read.
    /// </summary>
    internal sealed class SrsItem : IComparable<SrsItem> {
        internal TaggedItemList field1031;
        internal Byte? field1045;
        internal String field1046;
        internal String field1042;
        internal MessageBody field4362;
        internal String field1047;
        internal CalendarCategories field1038;
        internal Byte? field1061;
        internal Byte? field1037;
        internal Byte? field1030;
        internal UInt32? field1060;
        internal String field1041;
        internal Byte? field1048;
        internal String field1077;
        internal Byte? field1078;
        internal String field1063;
        internal String field1062;
        internal SrsItemDetails field4384;
        internal String field4397;
        /// <summary>
        /// Reads only the children of node; node's own tag is not checked. Children are matched by
        /// tag in any order. Tags with no case are skipped, and a repeated tag overwrites the
        /// earlier value, so the last one wins.
        /// </summary>
        internal SrsItem(WbxmlNode node) {
            foreach (var child in node.Children) {
                switch (child.Tag) {
                    case 1031:
                        field1031 = new TaggedItemList(child);
                        continue;
                    case 1045:
                        // A present tag with null text leaves the field null. Non-numeric text, or
                        // a number outside 0..255, makes Byte.Parse throw, and that aborts the
                        // whole record. The same applies to every Byte field below.
                        field1045 = child.Text != null ? Byte.Parse(child.Text) : (Byte?)null;
                        continue;
                    case 1046:
                        field1046 = child.Text;
                        continue;
                    case 1042:
                        field1042 = child.Text;
                        continue;
                    case 4362:
                        field4362 = new MessageBody(child);
                        continue;
                    case 1047:
                        field1047 = child.Text;
                        continue;
                    case 1038:
                        field1038 = new CalendarCategories(child);
                        continue;
                    case 1061:
                        field1061 = child.Text != null ? Byte.Parse(child.Text) : (Byte?)null;
                        continue;
                    case 1037:
                        field1037 = child.Text != null ? Byte.Parse(child.Text) : (Byte?)null;
                        continue;
                    case 1030:
                        field1030 = child.Text != null ? Byte.Parse(child.Text) : (Byte?)null;
                        continue;
                    case 1060:
                        // Same rule as the Byte fields, but the accepted range is 0..4294967295;
                        // text outside it throws.
                        field1060 = child.Text != null ? UInt32.Parse(child.Text) : (UInt32?)null;
                        continue;
                    case 1041:
                        field1041 = child.Text;
                        continue;
                    case 1048:
                        field1048 = child.Text != null ? Byte.Parse(child.Text) : (Byte?)null;
                        continue;
                    case 1077:
                        field1077 = child.Text;
                        continue;
                    case 1078:
                        field1078 = child.Text != null ? Byte.Parse(child.Text) : (Byte?)null;
                        continue;
                    case 1063:
                        field1063 = child.Text;
                        continue;
                    case 1062:
                        field1062 = child.Text;
                        continue;
                    case 4384:
                        // The nested block is read by SrsItemDetails in the same tag-by-tag way.
                        // Its fields are plain text, so it adds no parse failures.
                        field4384 = new SrsItemDetails(child);
                        continue;
                    case 4397:
                        field4397 = child.Text;
                        continue;
                }
            }
        }

        /// <summary>
        /// Leaves every field null. ToNode() on such an item yields a 1043 node with no children.
        /// </summary>
        public SrsItem() {
        }

        /// <summary>
        /// Writes the record as a node tagged 1043, skipping null fields rather than writing them
        /// empty. Children go out in this fixed order, which differs from both the field order and
        /// the comparison order. The constructor matches by tag, so reading back does not depend on
        /// this order.
        /// </summary>
        public WbxmlNode ToNode() {
            WbxmlNode node = new WbxmlNode(1043);
            if (field1041 != null) {
                var child = new WbxmlNode(1041);
                child.Text = field1041;
                node.Add(child);
            }
            if (field1063 != null) {
                var child = new WbxmlNode(1063);
                child.Text = field1063;
                node.Add(child);
            }
            if (field1062 != null) {
                var child = new WbxmlNode(1062);
                child.Text = field1062;
                node.Add(child);
            }
            // The nested object builds its own node. To survive a round trip, that node must carry
            // tag 1031, the tag the constructor dispatches on; a node with any other tag is
            // skipped on read.
            if (field1031 != null) {
                node.Add(field1031.ToNode());
            }
            if (field1047 != null) {
                var child = new WbxmlNode(1047);
                child.Text = field1047;
                node.Add(child);
            }
            if (field1042 != null) {
                var child = new WbxmlNode(1042);
                child.Text = field1042;
                node.Add(child);
            }
            // The same tag rule holds here for 4362 and below for 1038.
            if (field4362 != null) {
                node.Add(field4362.ToItem());
            }
            if (field1038 != null) {
                node.Add(field1038.ToElement());
            }
            if (field1061.HasValue) {
                var child = new WbxmlNode(1061);
                // Numbers are written with the invariant culture so the text does not change with
                // the machine's regional settings.
                child.Text = field1061.Value.ToString(CultureInfo.InvariantCulture);
                node.Add(child);
            }
            if (field1037.HasValue) {
                var child = new WbxmlNode(1037);
                child.Text = field1037.Value.ToString(CultureInfo.InvariantCulture);
                node.Add(child);
            }
            if (field1030.HasValue) {
                var child = new WbxmlNode(1030);
                child.Text = field1030.Value.ToString(CultureInfo.InvariantCulture);
                node.Add(child);
            }
            if (field1060.HasValue) {
                var child = new WbxmlNode(1060);
                child.Text = field1060.Value.ToString(CultureInfo.InvariantCulture);
                node.Add(child);
            }
            if (field1048.HasValue) {
                var child = new WbxmlNode(1048);
                child.Text = field1048.Value.ToString(CultureInfo.InvariantCulture);
                node.Add(child);
            }
            if (field1045.HasValue) {
                var child = new WbxmlNode(1045);
                child.Text = field1045.Value.ToString(CultureInfo.InvariantCulture);
                node.Add(child);
            }
            if (field1046 != null) {
                var child = new WbxmlNode(1046);
                child.Text = field1046;
                node.Add(child);
            }
            if (field1077 != null) {
                var child = new WbxmlNode(1077);
                child.Text = field1077;
                node.Add(child);
            }
            if (field1078.HasValue) {
                var child = new WbxmlNode(1078);
                child.Text = field1078.Value.ToString(CultureInfo.InvariantCulture);
                node.Add(child);
            }
            // SrsItemDetails.ToNode() tags its node 4384, matching the case the constructor reads.
            if (field4384 != null) {
                node.Add(field4384.ToNode());
            }
            if (field4397 != null) {
                var child = new WbxmlNode(4397);
                child.Text = field4397;
                node.Add(child);
            }
            return node;
        }

        /// <summary>
        /// Orders records field by field in the fixed sequence below. The first field that differs
        /// decides, and later fields are not looked at. The result is always -1, 0 or 1. In every
        /// field a missing value sorts before a present one. other must not be null, because its
        /// fields are read without a check.
        /// </summary>
        public int CompareTo(SrsItem other) {
            // Null against non-null gives -1 and the reverse gives 1. Two nulls fall through to
            // the next field, as in every block below.
            if (field1031 == null && other.field1031 != null) {
                return -1;
            }
            if (field1031 != null && other.field1031 == null) {
                return 1;
            }
            if (field1031 != null && other.field1031 != null) {
                // The nested CompareTo result is folded to -1 or 1. A 0 moves on to the next
                // field.
                var result = field1031.CompareTo(other.field1031);
                if (result < 0) {
                    return -1;
                }
                if (result > 0) {
                    return 1;
                }
            }
            if (!field1045.HasValue && other.field1045.HasValue) {
                return -1;
            }
            if (field1045.HasValue && !other.field1045.HasValue) {
                return 1;
            }
            if (field1045.HasValue && other.field1045.HasValue) {
                // Byte values widen to int for comparison. Both values are known present here, so
                // the lifted operators act as plain ones. Example: 3 against 200 returns -1.
                int? left;
                int? right;
                left = field1045;
                right = other.field1045;

                if (left < right) {
                    return -1;
                }
                left = field1045;
                right = other.field1045;

                if (left > right) {
                    return 1;
                }
            }
            if (field1046 == null && other.field1046 != null) {
                return -1;
            }
            if (field1046 != null && other.field1046 == null) {
                return 1;
            }
            if (field1046 != null && other.field1046 != null) {
                // An ordinal comparison works on UTF-16 code units, so neither case rules nor
                // culture play a part. "Z" (90) sorts before "a" (97), and "a" sorts before "ab".
                var result = String.Compare(field1046, other.field1046, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
                if (result < 0) {
                    return -1;
                }
                if (result > 0) {
                    return 1;
                }
            }
            if (field1042 == null && other.field1042 != null) {
                return -1;
            }
            if (field1042 != null && other.field1042 == null) {
                return 1;
            }
            if (field1042 != null && other.field1042 != null) {
                var result = String.Compare(field1042, other.field1042, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
                if (result < 0) {
                    return -1;
                }
                if (result > 0) {
                    return 1;
                }
            }
            if (field4362 == null && other.field4362 != null) {
                return -1;
            }
            if (field4362 != null && other.field4362 == null) {
                return 1;
            }
            if (field4362 != null && other.field4362 != null) {
                var result = field4362.CompareTo(other.field4362);
                if (result < 0) {
                    return -1;
                }
                if (result > 0) {
                    return 1;
                }
            }
            if (field1047 == null && other.field1047 != null) {
                return -1;
            }
            if (field1047 != null && other.field1047 == null) {
                return 1;
            }
            if (field1047 != null && other.field1047 != null) {
                var result = String.Compare(field1047, other.field1047, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
                if (result < 0) {
                    return -1;
                }
                if (result > 0) {
                    return 1;
                }
            }
            if (field1038 == null && other.field1038 != null) {
                return -1;
            }
            if (field1038 != null && other.field1038 == null) {
                return 1;
            }
            if (field1038 != null && other.field1038 != null) {
                var result = field1038.CompareTo(other.field1038);
                if (result < 0) {
                    return -1;
                }
                if (result > 0) {
                    return 1;
                }
            }
            if (!field1061.HasValue && other.field1061.HasValue) {
                return -1;
            }
            if (field1061.HasValue && !other.field1061.HasValue) {
                return 1;
            }
            if (field1061.HasValue && other.field1061.HasValue) {
                int? left;
                int? right;
                left = field1061;
                right = other.field1061;

                if (left < right) {
                    return -1;
                }
                left = field1061;
                right = other.field1061;

                if (left > right) {
                    return 1;
                }
            }
            if (!field1037.HasValue && other.field1037.HasValue) {
                return -1;
            }
            if (field1037.HasValue && !other.field1037.HasValue) {
                return 1;
            }
            if (field1037.HasValue && other.field1037.HasValue) {
                int? left;
                int? right;
                left = field1037;
                right = other.field1037;

                if (left < right) {
                    return -1;
                }
                left = field1037;
                right = other.field1037;

                if (left > right) {
                    return 1;
                }
            }
            if (!field1030.HasValue && other.field1030.HasValue) {
                return -1;
            }
            if (field1030.HasValue && !other.field1030.HasValue) {
                return 1;
            }
            if (field1030.HasValue && other.field1030.HasValue) {
                int? left;
                int? right;
                left = field1030;
                right = other.field1030;

                if (left < right) {
                    return -1;
                }
                left = field1030;
                right = other.field1030;

                if (left > right) {
                    return 1;
                }
            }
            if (!field1060.HasValue && other.field1060.HasValue) {
                return -1;
            }
            if (field1060.HasValue && !other.field1060.HasValue) {
                return 1;
            }
            if (field1060.HasValue && other.field1060.HasValue) {
                // The value stays unsigned, so the whole 0..4294967295 range orders correctly;
                // 4000000000 sorts above 1.
                UInt32? left;
                UInt32? right;
                left = field1060;
                right = other.field1060;
                if (left < right) {
                    return -1;
                }
                left = field1060;
                right = other.field1060;
                if (left > right) {
                    return 1;
                }
            }
            if (field1041 == null && other.field1041 != null) {
                return -1;
            }
            if (field1041 != null && other.field1041 == null) {
                return 1;
            }
            if (field1041 != null && other.field1041 != null) {
                var result = String.Compare(field1041, other.field1041, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
                if (result < 0) {
                    return -1;
                }
                if (result > 0) {
                    return 1;
                }
            }
            if (!field1048.HasValue && other.field1048.HasValue) {
                return -1;
            }
            if (field1048.HasValue && !other.field1048.HasValue) {
                return 1;
            }
            if (field1048.HasValue && other.field1048.HasValue) {
                int? left;
                int? right;
                left = field1048;
                right = other.field1048;

                if (left < right) {
                    return -1;
                }
                left = field1048;
                right = other.field1048;

                if (left > right) {
                    return 1;
                }
            }
            if (field1077 == null && other.field1077 != null) {
                return -1;
            }
            if (field1077 != null && other.field1077 == null) {
                return 1;
            }
            if (field1077 != null && other.field1077 != null) {
                var result = String.Compare(field1077, other.field1077, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
                if (result < 0) {
                    return -1;
                }
                if (result > 0) {
                    return 1;
                }
            }
            if (!field1078.HasValue && other.field1078.HasValue) {
                return -1;
            }
            if (field1078.HasValue && !other.field1078.HasValue) {
                return 1;
            }
            if (field1078.HasValue && other.field1078.HasValue) {
                int? left;
                int? right;
                left = field1078;
                right = other.field1078;

                if (left < right) {
                    return -1;
                }
                left = field1078;
                right = other.field1078;

                if (left > right) {
                    return 1;
                }
            }
            if (field1063 == null && other.field1063 != null) {
                return -1;
            }
            if (field1063 != null && other.field1063 == null) {
                return 1;
            }
            if (field1063 != null && other.field1063 != null) {
                var result = String.Compare(field1063, other.field1063, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
                if (result < 0) {
                    return -1;
                }
                if (result > 0) {
                    return 1;
                }
            }
            if (field1062 == null && other.field1062 != null) {
                return -1;
            }
            if (field1062 != null && other.field1062 == null) {
                return 1;
            }
            if (field1062 != null && other.field1062 != null) {
                var result = String.Compare(field1062, other.field1062, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
                if (result < 0) {
                    return -1;
                }
                if (result > 0) {
                    return 1;
                }
            }
            // Nested details are compared by SrsItemDetails.CompareTo, and only after every scalar
            // field of this record has tied.
            if (field4384 == null && other.field4384 != null) {
                return -1;
            }
            if (field4384 != null && other.field4384 == null) {
                return 1;
            }
            if (field4384 != null && other.field4384 != null) {
                var result = field4384.CompareTo(other.field4384);
                if (result < 0) {
                    return -1;
                }
                if (result > 0) {
                    return 1;
                }
            }
            if (field4397 == null && other.field4397 != null) {
                return -1;
            }
            if (field4397 != null && other.field4397 == null) {
                return 1;
            }
            if (field4397 != null && other.field4397 != null) {
                var result = String.Compare(field4397, other.field4397, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
                if (result < 0) {
                    return -1;
                }
                if (result > 0) {
                    return 1;
                }
            }
            // Every compared field matched, with nulls in the same places.
            return 0;
        }
    }
}
