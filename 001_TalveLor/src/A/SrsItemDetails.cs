/*
 * Holds thirteen optional text values read from the children of a 4384 node, the node SrsItem
 * reads into its LocationDetails field. The constructor copies each known child's text into the
 * field named after its tag. ToNode writes the non-null fields back as children of a new 4384
 * node, and CompareTo orders two instances by those fields. ToNode and CompareTo both walk the
 * fields in declaration order, which is not numeric tag order, so output order and comparison
 * priority match.
 */
using System;
using System.Globalization;
using TalveLor;

namespace A {
#pragma warning disable CS0660, CS0661
    /// <summary>
    /// Every field is a string stored as read; no text is parsed, unlike the number fields of
    /// SrsItem. Null in any field stands for the tag being absent, both in ToNode and in CompareTo.
    /// </summary>
    internal sealed class SrsItemDetails : IComparable<SrsItemDetails> {
        /// <summary>
        /// ToNode and CompareTo both visit the fields in this listed order: 4393, 4394 and 4395,
        /// then 4385 and the rest, with 4368 placed between 4389 and 4391.
        /// </summary>
        internal String field4393;
        internal String field4394;
        internal String field4395;
        internal String field4385;
        internal String field4387;
        internal String field4389;
        /// <summary>
        /// field4368 is the only tag in this record below 4385.
        /// </summary>
        internal String field4368;
        internal String field4391;
        internal String field4396;
        internal String field4392;
        internal String field4390;
        internal String field4388;
        internal String field4386;
        /// <summary>
        /// Makes one pass over the children, so their order in the input does not matter. A tag
        /// with no case is skipped, and a repeated tag leaves the text of its last occurrence. A
        /// child with null Text sets its field to null, the same as an absent tag.
        /// </summary>
        internal SrsItemDetails(WbxmlNode node) {
            foreach (var child in node.Children) {
                switch (child.Tag) {
                    case 4393:
                        field4393 = child.Text;
                        continue;
                    case 4394:
                        field4394 = child.Text;
                        continue;
                    case 4395:
                        field4395 = child.Text;
                        continue;
                    case 4385:
                        field4385 = child.Text;
                        continue;
                    case 4387:
                        field4387 = child.Text;
                        continue;
                    case 4389:
                        field4389 = child.Text;
                        continue;
                    case 4368:
                        field4368 = child.Text;
                        continue;
                    case 4391:
                        field4391 = child.Text;
                        continue;
                    case 4396:
                        field4396 = child.Text;
                        continue;
                    case 4392:
                        field4392 = child.Text;
                        continue;
                    case 4390:
                        field4390 = child.Text;
                        continue;
                    case 4388:
                        field4388 = child.Text;
                        continue;
                    case 4386:
                        field4386 = child.Text;
                        continue;
                }
            }
        }

        /// <summary>
        /// Leaves every field null. ToNode() then returns a 4384 node with no children.
        /// </summary>
        public SrsItemDetails() {
        }

        /// <summary>
        /// Builds a new 4384 node and adds one text child per non-null field, in declaration order
        /// rather than by tag number, so 4393, 4394 and 4395 are added before 4385. An instance
        /// read from a node whose only child is a 4386 with text writes back just that one child.
        /// </summary>
        public WbxmlNode ToNode() {
            WbxmlNode node = new WbxmlNode(4384);
            // Each block copies the field's string as the child's text without changing it.
            if (field4393 != null) {
                var child = new WbxmlNode(4393);
                child.Text = field4393;
                node.Add(child);
            }
            if (field4394 != null) {
                var child = new WbxmlNode(4394);
                child.Text = field4394;
                node.Add(child);
            }
            if (field4395 != null) {
                var child = new WbxmlNode(4395);
                child.Text = field4395;
                node.Add(child);
            }
            if (field4385 != null) {
                var child = new WbxmlNode(4385);
                child.Text = field4385;
                node.Add(child);
            }
            if (field4387 != null) {
                var child = new WbxmlNode(4387);
                child.Text = field4387;
                node.Add(child);
            }
            if (field4389 != null) {
                var child = new WbxmlNode(4389);
                child.Text = field4389;
                node.Add(child);
            }
            if (field4368 != null) {
                var child = new WbxmlNode(4368);
                child.Text = field4368;
                node.Add(child);
            }
            if (field4391 != null) {
                var child = new WbxmlNode(4391);
                child.Text = field4391;
                node.Add(child);
            }
            if (field4396 != null) {
                var child = new WbxmlNode(4396);
                child.Text = field4396;
                node.Add(child);
            }
            if (field4392 != null) {
                var child = new WbxmlNode(4392);
                child.Text = field4392;
                node.Add(child);
            }
            if (field4390 != null) {
                var child = new WbxmlNode(4390);
                child.Text = field4390;
                node.Add(child);
            }
            if (field4388 != null) {
                var child = new WbxmlNode(4388);
                child.Text = field4388;
                node.Add(child);
            }
            if (field4386 != null) {
                var child = new WbxmlNode(4386);
                child.Text = field4386;
                node.Add(child);
            }
            // The node holds at most thirteen children, one per tag.
            return node;
        }

        /// <summary>
        /// Compares the fields in the same order ToNode writes them and returns -1, 0 or 1 from the
        /// first field that differs. A null field sorts before a present one, two nulls tie, and
        /// two strings tie only when ordinally equal. other must not be null, since its fields are
        /// read without a check. SrsItem.CompareTo calls this only when both sides have
        /// LocationDetails.
        /// </summary>
        public int CompareTo(SrsItemDetails other) {
            // The same three checks repeat for each field. If one side is null, that decides. If
            // both are present, the text is compared. If both are null, control moves on.
            if (field4393 == null && other.field4393 != null) {
                return -1;
            }
            if (field4393 != null && other.field4393 == null) {
                return 1;
            }
            if (field4393 != null && other.field4393 != null) {
                // Ordinal comparison is by UTF-16 code unit and case-sensitive, so "B" (0x42)
                // sorts before "a" (0x61), and "ab" sorts before "abc" because a prefix sorts
                // first. The culture argument has no effect with CompareOptions.Ordinal.
                var result = String.Compare(field4393, other.field4393, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
                if (result < 0) {
                    return -1;
                }
                if (result > 0) {
                    return 1;
                }
            }
            // Reached only when field4393 is null on both sides or equal.
            if (field4394 == null && other.field4394 != null) {
                return -1;
            }
            if (field4394 != null && other.field4394 == null) {
                return 1;
            }
            if (field4394 != null && other.field4394 != null) {
                var result = String.Compare(field4394, other.field4394, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
                if (result < 0) {
                    return -1;
                }
                if (result > 0) {
                    return 1;
                }
            }
            if (field4395 == null && other.field4395 != null) {
                return -1;
            }
            if (field4395 != null && other.field4395 == null) {
                return 1;
            }
            if (field4395 != null && other.field4395 != null) {
                var result = String.Compare(field4395, other.field4395, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
                if (result < 0) {
                    return -1;
                }
                if (result > 0) {
                    return 1;
                }
            }
            // field4385 is the fourth field checked, although its tag is the lowest of the 4385 to
            // 4396 range.
            if (field4385 == null && other.field4385 != null) {
                return -1;
            }
            if (field4385 != null && other.field4385 == null) {
                return 1;
            }
            if (field4385 != null && other.field4385 != null) {
                var result = String.Compare(field4385, other.field4385, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
                if (result < 0) {
                    return -1;
                }
                if (result > 0) {
                    return 1;
                }
            }
            if (field4387 == null && other.field4387 != null) {
                return -1;
            }
            if (field4387 != null && other.field4387 == null) {
                return 1;
            }
            if (field4387 != null && other.field4387 != null) {
                var result = String.Compare(field4387, other.field4387, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
                if (result < 0) {
                    return -1;
                }
                if (result > 0) {
                    return 1;
                }
            }
            if (field4389 == null && other.field4389 != null) {
                return -1;
            }
            if (field4389 != null && other.field4389 == null) {
                return 1;
            }
            if (field4389 != null && other.field4389 != null) {
                // Numbers held as text compare as text, so "10" sorts before "9".
                var result = String.Compare(field4389, other.field4389, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
                if (result < 0) {
                    return -1;
                }
                if (result > 0) {
                    return 1;
                }
            }
            // field4368 comes seventh, so it matters only when the six fields before it tie.
            if (field4368 == null && other.field4368 != null) {
                return -1;
            }
            if (field4368 != null && other.field4368 == null) {
                return 1;
            }
            if (field4368 != null && other.field4368 != null) {
                var result = String.Compare(field4368, other.field4368, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
                if (result < 0) {
                    return -1;
                }
                if (result > 0) {
                    return 1;
                }
            }
            if (field4391 == null && other.field4391 != null) {
                return -1;
            }
            if (field4391 != null && other.field4391 == null) {
                return 1;
            }
            if (field4391 != null && other.field4391 != null) {
                var result = String.Compare(field4391, other.field4391, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
                if (result < 0) {
                    return -1;
                }
                if (result > 0) {
                    return 1;
                }
            }
            if (field4396 == null && other.field4396 != null) {
                return -1;
            }
            if (field4396 != null && other.field4396 == null) {
                return 1;
            }
            if (field4396 != null && other.field4396 != null) {
                var result = String.Compare(field4396, other.field4396, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
                if (result < 0) {
                    return -1;
                }
                if (result > 0) {
                    return 1;
                }
            }
            if (field4392 == null && other.field4392 != null) {
                return -1;
            }
            if (field4392 != null && other.field4392 == null) {
                return 1;
            }
            if (field4392 != null && other.field4392 != null) {
                var result = String.Compare(field4392, other.field4392, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
                if (result < 0) {
                    return -1;
                }
                if (result > 0) {
                    return 1;
                }
            }
            if (field4390 == null && other.field4390 != null) {
                return -1;
            }
            if (field4390 != null && other.field4390 == null) {
                return 1;
            }
            if (field4390 != null && other.field4390 != null) {
                var result = String.Compare(field4390, other.field4390, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
                if (result < 0) {
                    return -1;
                }
                if (result > 0) {
                    return 1;
                }
            }
            if (field4388 == null && other.field4388 != null) {
                return -1;
            }
            if (field4388 != null && other.field4388 == null) {
                return 1;
            }
            if (field4388 != null && other.field4388 != null) {
                var result = String.Compare(field4388, other.field4388, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
                if (result < 0) {
                    return -1;
                }
                if (result > 0) {
                    return 1;
                }
            }
            // field4386 is the last field, so it decides only when all twelve before it tie.
            if (field4386 == null && other.field4386 != null) {
                return -1;
            }
            if (field4386 != null && other.field4386 == null) {
                return 1;
            }
            if (field4386 != null && other.field4386 != null) {
                var result = String.Compare(field4386, other.field4386, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
                if (result < 0) {
                    return -1;
                }
                if (result > 0) {
                    return 1;
                }
            }
            // All thirteen fields tie here, as with two instances from the parameterless
            // constructor or an instance compared with itself. Equals is not overridden, so a 0
            // here does not make Equals return true for two separate instances.
            return 0;
        }
    }
}
