/*
 * Maps one tagged node to a record and back. The constructor walks the children of a WbxmlNode and
 * stores each known tag's text in a matching field, parsing the numeric ones. It hands four
 * children to nested types (TaggedItemList, MessageBody, CalendarCategories, SrsItemDetails),
 * which read them. ToNode builds a new 1043 node from whatever fields are set, in its own fixed
 * child order, and changes no field. CompareTo orders two records by the same nineteen fields,
 * delegating to each nested type's CompareTo. Every method reads only this record's fields and
 * those of the record it is given.
 */
using System;
using System.Globalization;
using TalveLor;

namespace A {
#pragma warning disable CS0660, CS0661
    /// <summary>
    /// One record held as nullable fields keyed by tag numbers. Null means the tag was absent.
    /// ToNode() leaves null fields out, so a null field is still null after a write and a read.
    /// </summary>
    internal sealed class SrsItem : IComparable<SrsItem> {
        /// <summary>
        /// Read from a 1031 child and compared before every other field. ToNode writes it through
        /// TaggedItemList.ToNode, so the tag of that child is set inside TaggedItemList, not here.
        /// </summary>
        internal TaggedItemList Attendees;
        /// <summary>
        /// The Byte? fields hold values from 0 to 255 parsed from text. A child whose text is null
        /// leaves them null, and ToNode writes them back as invariant-culture digits.
        /// </summary>
        internal Byte? field1045;
        internal String field1046;
        /// <summary>
        /// EndTime, DtStamp and StartTime keep the raw text of their child and are never parsed, so
        /// CompareTo orders them as strings.
        /// </summary>
        internal String EndTime;
        /// <summary>
        /// Read from a 4362 child and written back through MessageBody.ToItem.
        /// </summary>
        internal MessageBody Body;
        internal String Location;
        /// <summary>
        /// Read from a 1038 child and written back through CalendarCategories.ToElement.
        /// </summary>
        internal CalendarCategories Categories;
        internal Byte? Sensitivity;
        internal Byte? BusyStatus;
        internal Byte? AllDayEvent;
        /// <summary>
        /// The only UInt32? field. It accepts 0 to 4294967295 and is compared without widening.
        /// </summary>
        internal UInt32? Reminder;
        internal String DtStamp;
        internal Byte? MeetingStatus;
        internal String field1077;
        internal Byte? field1078;
        internal String StartTime;
        internal String Subject;
        /// <summary>
        /// Nested record read from the 4384 child; its own constructor handles that child's
        /// children.
        /// </summary>
        internal SrsItemDetails LocationDetails;
        internal String field4397;
        /// <summary>
        /// Walks the children once, so their order in the input does not matter. A tag with no case
        /// falls out of the switch and is skipped. If a tag appears twice, the later child
        /// overwrites the earlier one: two 1062 children leave Subject holding the second text. A
        /// nested field from a repeated tag is likewise replaced by a new object.
        /// </summary>
        internal SrsItem(WbxmlNode node) {
            foreach (var child in node.Children) {
                switch (child.Tag) {
                    case 1031:
                        Attendees = new TaggedItemList(child);
                        continue;
                    case 1045:
                        // Byte.Parse throws on text that is not an integer from 0 to 255. For
                        // example, "300" gives an OverflowException and "abc" a FormatException.
                        // The exception leaves the constructor, so no record is returned.
                        field1045 = child.Text != null ? Byte.Parse(child.Text) : null;
                        continue;
                    case 1046:
                        field1046 = child.Text;
                        continue;
                    case 1042:
                        // The tag numbers read here for the plain text and number fields are the
                        // same ones ToNode writes for them.
                        EndTime = child.Text;
                        continue;
                    case 4362:
                        Body = new MessageBody(child);
                        continue;
                    case 1047:
                        Location = child.Text;
                        continue;
                    case 1038:
                        Categories = new CalendarCategories(child);
                        continue;
                    case 1061:
                        Sensitivity = child.Text != null ? Byte.Parse(child.Text) : null;
                        continue;
                    case 1037:
                        BusyStatus = child.Text != null ? Byte.Parse(child.Text) : null;
                        continue;
                    case 1030:
                        AllDayEvent = child.Text != null ? Byte.Parse(child.Text) : null;
                        continue;
                    case 1060:
                        // UInt32.Parse rejects values outside 0 to 4294967295, so text such as
                        // "-5" or "4294967296" throws instead of wrapping.
                        Reminder = child.Text != null ? UInt32.Parse(child.Text) : null;
                        continue;
                    case 1041:
                        DtStamp = child.Text;
                        continue;
                    case 1048:
                        MeetingStatus = child.Text != null ? Byte.Parse(child.Text) : null;
                        continue;
                    case 1077:
                        field1077 = child.Text;
                        continue;
                    case 1078:
                        field1078 = child.Text != null ? Byte.Parse(child.Text) : null;
                        continue;
                    case 1063:
                        StartTime = child.Text;
                        continue;
                    case 1062:
                        Subject = child.Text;
                        continue;
                    case 4384:
                        // Only the 4384 child is handed to SrsItemDetails; its own text, if any,
                        // is not read here.
                        LocationDetails = new SrsItemDetails(child);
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
        /// Writes children in a fixed order that differs from both the constructor's case order and
        /// CompareTo's field order. DtStamp, StartTime and Subject come first, and the unnamed-tag
        /// fields come near the end. An item read from children ordered Subject then DtStamp
        /// therefore comes back with DtStamp first. Each call builds a new root node.
        /// </summary>
        public WbxmlNode ToNode() {
            WbxmlNode node = new WbxmlNode(1043);
            // A string field is written whenever it is non-null; its text is not checked here.
            if (DtStamp != null) {
                var child = new WbxmlNode(1041);
                child.Text = DtStamp;
                node.Add(child);
            }
            if (StartTime != null) {
                var child = new WbxmlNode(1063);
                child.Text = StartTime;
                node.Add(child);
            }
            if (Subject != null) {
                var child = new WbxmlNode(1062);
                child.Text = Subject;
                node.Add(child);
            }
            if (Attendees != null) {
                // Attendees is added fourth, after Subject, although the constructor reads it in
                // its first case and CompareTo compares it first.
                node.Add(Attendees.ToNode());
            }
            if (Location != null) {
                var child = new WbxmlNode(1047);
                child.Text = Location;
                node.Add(child);
            }
            if (EndTime != null) {
                var child = new WbxmlNode(1042);
                child.Text = EndTime;
                node.Add(child);
            }
            if (Body != null) {
                node.Add(Body.ToItem());
            }
            if (Categories != null) {
                node.Add(Categories.ToElement());
            }
            if (Sensitivity.HasValue) {
                var child = new WbxmlNode(1061);
                // Invariant culture keeps the output independent of the thread's culture;
                // Sensitivity 2 is written as "2".
                child.Text = Sensitivity.Value.ToString(CultureInfo.InvariantCulture);
                node.Add(child);
            }
            if (BusyStatus.HasValue) {
                var child = new WbxmlNode(1037);
                child.Text = BusyStatus.Value.ToString(CultureInfo.InvariantCulture);
                node.Add(child);
            }
            if (AllDayEvent.HasValue) {
                var child = new WbxmlNode(1030);
                child.Text = AllDayEvent.Value.ToString(CultureInfo.InvariantCulture);
                node.Add(child);
            }
            if (Reminder.HasValue) {
                var child = new WbxmlNode(1060);
                // Reminder 4294967295 is written as "4294967295", which UInt32.Parse in the
                // constructor reads back to the same value.
                child.Text = Reminder.Value.ToString(CultureInfo.InvariantCulture);
                node.Add(child);
            }
            if (MeetingStatus.HasValue) {
                var child = new WbxmlNode(1048);
                child.Text = MeetingStatus.Value.ToString(CultureInfo.InvariantCulture);
                node.Add(child);
            }
            // field1045 and the other unnamed-tag fields are written after the named ones,
            // whatever order they were read in.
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
            if (LocationDetails != null) {
                node.Add(LocationDetails.ToNode());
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
            // Every field follows the same three steps. If only one side is missing, that decides
            // at once. If both are present, a real comparison runs. If both are missing, control
            // falls through to the next field. The sequence is the declaration order, not ToNode's
            // child order.
            if (Attendees == null && other.Attendees != null) {
                return -1;
            }
            if (Attendees != null && other.Attendees == null) {
                return 1;
            }
            if (Attendees != null && other.Attendees != null) {
                // Only the sign of the nested result is kept, so a nested CompareTo returning 7
                // still yields 1 here.
                var result = Attendees.CompareTo(other.Attendees);
                if (result < 0) {
                    return -1;
                }
                if (result > 0) {
                    return 1;
                }
            }
            // A missing value ranks below any present one, including 0, so a null field1045 sorts
            // before field1045 = 0.
            if (!field1045.HasValue && other.field1045.HasValue) {
                return -1;
            }
            if (field1045.HasValue && !other.field1045.HasValue) {
                return 1;
            }
            if (field1045.HasValue && other.field1045.HasValue) {
                // Byte? values are widened to int? before comparing. Both are known to have
                // values, so the lifted operators act like plain integer comparison. For example,
                // 3 against 7 returns -1, and equal values fall through to field1046.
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
                // Ordinal comparison goes by UTF-16 code unit, so "Z" (0x5A) sorts before "a"
                // (0x61). With CompareOptions.Ordinal the culture argument does not change the
                // result.
                var result = String.Compare(field1046, other.field1046, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
                if (result < 0) {
                    return -1;
                }
                if (result > 0) {
                    return 1;
                }
            }
            if (EndTime == null && other.EndTime != null) {
                return -1;
            }
            if (EndTime != null && other.EndTime == null) {
                return 1;
            }
            if (EndTime != null && other.EndTime != null) {
                // EndTime is compared as text, not as a time, so "10" sorts before "9" because '1'
                // is less than '9'.
                var result = String.Compare(EndTime, other.EndTime, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
                if (result < 0) {
                    return -1;
                }
                if (result > 0) {
                    return 1;
                }
            }
            // Body decides only after Attendees, field1045, field1046 and EndTime all tie.
            if (Body == null && other.Body != null) {
                return -1;
            }
            if (Body != null && other.Body == null) {
                return 1;
            }
            if (Body != null && other.Body != null) {
                var result = Body.CompareTo(other.Body);
                if (result < 0) {
                    return -1;
                }
                if (result > 0) {
                    return 1;
                }
            }
            if (Location == null && other.Location != null) {
                return -1;
            }
            if (Location != null && other.Location == null) {
                return 1;
            }
            if (Location != null && other.Location != null) {
                var result = String.Compare(Location, other.Location, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
                if (result < 0) {
                    return -1;
                }
                if (result > 0) {
                    return 1;
                }
            }
            if (Categories == null && other.Categories != null) {
                return -1;
            }
            if (Categories != null && other.Categories == null) {
                return 1;
            }
            if (Categories != null && other.Categories != null) {
                // Delegates to CalendarCategories.CompareTo; as with Attendees, only the sign
                // counts.
                var result = Categories.CompareTo(other.Categories);
                if (result < 0) {
                    return -1;
                }
                if (result > 0) {
                    return 1;
                }
            }
            if (!Sensitivity.HasValue && other.Sensitivity.HasValue) {
                return -1;
            }
            if (Sensitivity.HasValue && !other.Sensitivity.HasValue) {
                return 1;
            }
            if (Sensitivity.HasValue && other.Sensitivity.HasValue) {
                int? left;
                int? right;
                left = Sensitivity;
                right = other.Sensitivity;

                if (left < right) {
                    return -1;
                }
                left = Sensitivity;
                right = other.Sensitivity;

                if (left > right) {
                    return 1;
                }
            }
            if (!BusyStatus.HasValue && other.BusyStatus.HasValue) {
                return -1;
            }
            if (BusyStatus.HasValue && !other.BusyStatus.HasValue) {
                return 1;
            }
            if (BusyStatus.HasValue && other.BusyStatus.HasValue) {
                int? left;
                int? right;
                left = BusyStatus;
                right = other.BusyStatus;

                if (left < right) {
                    return -1;
                }
                left = BusyStatus;
                right = other.BusyStatus;

                if (left > right) {
                    return 1;
                }
            }
            if (!AllDayEvent.HasValue && other.AllDayEvent.HasValue) {
                return -1;
            }
            if (AllDayEvent.HasValue && !other.AllDayEvent.HasValue) {
                return 1;
            }
            if (AllDayEvent.HasValue && other.AllDayEvent.HasValue) {
                int? left;
                int? right;
                left = AllDayEvent;
                right = other.AllDayEvent;

                if (left < right) {
                    return -1;
                }
                left = AllDayEvent;
                right = other.AllDayEvent;

                if (left > right) {
                    return 1;
                }
            }
            if (!Reminder.HasValue && other.Reminder.HasValue) {
                return -1;
            }
            if (Reminder.HasValue && !other.Reminder.HasValue) {
                return 1;
            }
            if (Reminder.HasValue && other.Reminder.HasValue) {
                // Reminder is compared as UInt32? directly, so 15 against 30 returns -1.
                UInt32? left;
                UInt32? right;
                left = Reminder;
                right = other.Reminder;
                if (left < right) {
                    return -1;
                }
                left = Reminder;
                right = other.Reminder;
                if (left > right) {
                    return 1;
                }
            }
            // DtStamp is text as well; equal strings fall through to MeetingStatus.
            if (DtStamp == null && other.DtStamp != null) {
                return -1;
            }
            if (DtStamp != null && other.DtStamp == null) {
                return 1;
            }
            if (DtStamp != null && other.DtStamp != null) {
                var result = String.Compare(DtStamp, other.DtStamp, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
                if (result < 0) {
                    return -1;
                }
                if (result > 0) {
                    return 1;
                }
            }
            if (!MeetingStatus.HasValue && other.MeetingStatus.HasValue) {
                return -1;
            }
            if (MeetingStatus.HasValue && !other.MeetingStatus.HasValue) {
                return 1;
            }
            if (MeetingStatus.HasValue && other.MeetingStatus.HasValue) {
                int? left;
                int? right;
                left = MeetingStatus;
                right = other.MeetingStatus;

                if (left < right) {
                    return -1;
                }
                left = MeetingStatus;
                right = other.MeetingStatus;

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
            // field1078 is the last byte field compared; after it only StartTime, Subject,
            // LocationDetails and field4397 remain.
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
            // StartTime is checked late, after EndTime and DtStamp, so different StartTime values
            // decide the order only when all earlier fields tie.
            if (StartTime == null && other.StartTime != null) {
                return -1;
            }
            if (StartTime != null && other.StartTime == null) {
                return 1;
            }
            if (StartTime != null && other.StartTime != null) {
                var result = String.Compare(StartTime, other.StartTime, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
                if (result < 0) {
                    return -1;
                }
                if (result > 0) {
                    return 1;
                }
            }
            // Subject is compared case-sensitively, so "apple" and "Apple" differ and "Apple"
            // sorts first.
            if (Subject == null && other.Subject != null) {
                return -1;
            }
            if (Subject != null && other.Subject == null) {
                return 1;
            }
            if (Subject != null && other.Subject != null) {
                var result = String.Compare(Subject, other.Subject, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
                if (result < 0) {
                    return -1;
                }
                if (result > 0) {
                    return 1;
                }
            }
            if (LocationDetails == null && other.LocationDetails != null) {
                return -1;
            }
            if (LocationDetails != null && other.LocationDetails == null) {
                return 1;
            }
            if (LocationDetails != null && other.LocationDetails != null) {
                // Delegates to SrsItemDetails.CompareTo, which walks its own thirteen text fields.
                var result = LocationDetails.CompareTo(other.LocationDetails);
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
            // Reached when each of the nineteen fields is missing on both sides or compares equal,
            // as with two items from the parameterless constructor. Equals is inherited from
            // object and not overridden, so a 0 result does not make two distinct records equal by
            // Equals.
            return 0;
        }
    }
}
