/*
 * Converts a calendar entry between a tree of numerically tagged nodes and typed fields, and gives
 * entries a total order. The constructor walks a node's children and stores text fields as
 * strings. It parses numeric fields and hands nested subtrees to their own types, with the body
 * going to BodyData. ToNode rebuilds a node tagged 29 that holds only the fields that are set.
 * CompareTo walks the fields in a fixed sequence, ranks a missing field below a present one,
 * compares text ordinally, defers nested parts to their own CompareTo, and stops at the first
 * difference. BodyData repeats the same read, write and compare pattern for the body subtree.
 */
using TalveLor;

namespace A
{
    using System;
    using System.Globalization;

    /// <summary>
    /// Instances are plain mutable holders. Every field is internal and can be assigned directly,
    /// and no code here keeps fields consistent with each other, such as StartTime against EndTime.
    /// </summary>
    internal sealed class CalendarData : IApplicationData, IComparable<CalendarData>
    {
        /// <summary>
        /// Text fields hold the child's text exactly as read, with no trimming and no date or time
        /// parsing. Null means the child was absent or had no text.
        /// </summary>
        internal string Uid;
        internal string TimeZone;
        /// <summary>
        /// Numeric fields are nullable so that absence differs from zero: ToNode skips null, while
        /// 0 is written as a child with text "0".
        /// </summary>
        internal byte? AllDayEvent;
        internal BodyData Body;
        internal byte? BusyStatus;
        internal string OrganizerName;
        internal string OrganizerEmail;
        internal string DtStamp;
        internal string EndTime;
        internal string Location;
        internal uint? Reminder;
        internal byte? Sensitivity;
        internal string Subject;
        internal string StartTime;
        internal byte? MeetingStatus;
        /// <summary>
        /// Nested parts keep a whole child subtree in their own types. ToNode serializes each one
        /// through that type's own method, so the output tag of each nested child is set there, not
        /// in this class.
        /// </summary>
        internal TaggedItemList Attendees;
        internal CalendarCategories Categories;
        internal CalendarRecurrence Recurrence;
        internal TalveLor.Utility.Messages.EntryCollection Exceptions;
        internal uint? NativeBodyType;
        internal SrsItemDetails LocationDetails;

        /// <summary>
        /// Fields are filled by each child's A code. Codes not listed are ignored, and a code seen
        /// twice keeps the later value. Numeric text is parsed with the current culture, while
        /// ToNode() writes it with the invariant culture. Null text leaves the field null; text out
        /// of range, such as "256" for a byte field, throws OverflowException, and non-numeric text
        /// throws FormatException.
        /// </summary>
        internal CalendarData(WbxmlNode node)
        {
            // Only direct children are examined here. Deeper levels are reached only through the
            // nested types that receive a child node.
            foreach (WbxmlNode child in node.Children)
            {
                // Children may arrive in any order, because each case sets one field on its own. A
                // later child with null text still overwrites an earlier value for the same code.
                switch (child.Tag)
                {
                    case 1064:
                        this.Uid = child.Text;
                        break;
                    case 1029:
                        this.TimeZone = child.Text;
                        break;
                    case 1030:
                        // byte.Parse accepts surrounding whitespace and a sign, so " 1 " gives 1
                        // and "+2" gives 2. "-1" throws OverflowException because a byte cannot be
                        // negative.
                        this.AllDayEvent = child.Text == null ? new byte?() : byte.Parse(child.Text);
                        break;
                    // BodyData.ToNode writes this same 4362 code back, so a body read here
                    // survives a round trip through ToNode().
                    case 4362:
                        this.Body = new BodyData(child);
                        break;
                    case 1037:
                        this.BusyStatus = child.Text == null ? new byte?() : byte.Parse(child.Text);
                        break;
                    case 1050:
                        this.OrganizerName = child.Text;
                        break;
                    case 1049:
                        this.OrganizerEmail = child.Text;
                        break;
                    case 1041:
                        this.DtStamp = child.Text;
                        break;
                    case 1042:
                        this.EndTime = child.Text;
                        break;
                    case 1047:
                        this.Location = child.Text;
                        break;
                    case 1060:
                        // Reminder is a uint, so it accepts 0 through 4294967295. "4294967296" or
                        // "-5" throws OverflowException instead of wrapping around.
                        this.Reminder = child.Text == null ? new uint?() : uint.Parse(child.Text);
                        break;
                    case 1061:
                        this.Sensitivity = child.Text == null ? new byte?() : byte.Parse(child.Text);
                        break;
                    case 1062:
                        this.Subject = child.Text;
                        break;
                    case 1063:
                        this.StartTime = child.Text;
                        break;
                    case 1048:
                        this.MeetingStatus = child.Text == null ? new byte?() : byte.Parse(child.Text);
                        break;
                    case 1031:
                        this.Attendees = new TaggedItemList(child);
                        break;
                    case 1038:
                        this.Categories = new CalendarCategories(child);
                        break;
                    case 1051:
                        this.Recurrence = new CalendarRecurrence(child);
                        break;
                    case 1044:
                        // EntryCollection is named through its full namespace here. It is built
                        // from the 1044 child and is written back by ToMessage rather than ToNode.
                        this.Exceptions = new TalveLor.Utility.Messages.EntryCollection(child);
                        break;
                    case 4374:
                        // NativeBodyType sits at the top level of the entry, beside the body child
                        // rather than inside it. Like Reminder, it is parsed as an unsigned
                        // integer.
                        this.NativeBodyType = child.Text == null ? new uint?() : uint.Parse(child.Text);
                        break;
                    case 4384:
                        this.LocationDetails = new SrsItemDetails(child);
                        break;
                }
            }
        }

        /// <summary>
        /// Entry with every field null; ToNode() on it yields a node with no children.
        /// </summary>
        public CalendarData()
        {
        }

        /// <summary>
        /// The top node is new on each call. Children follow this method's statement order, not the
        /// constructor's case order, so reading a node and calling ToNode can reorder children. For
        /// example, TimeZone is written first here even when Uid came first in the input. Absent
        /// fields are left out entirely.
        /// </summary>
        public WbxmlNode ToNode()
        {
            // The constructor never checks its input node's tag, so any node whose children use
            // these codes can be read, but the output is always tagged 29.
            WbxmlNode node = new WbxmlNode(29);
            if (this.TimeZone != null)
            {
                WbxmlNode timeZoneNode = new WbxmlNode(1029);
                timeZoneNode.Text = this.TimeZone;
                node.Add(timeZoneNode);
            }

            if (this.DtStamp != null)
            {
                WbxmlNode dtStampNode = new WbxmlNode(1041);
                dtStampNode.Text = this.DtStamp;
                node.Add(dtStampNode);
            }

            if (this.StartTime != null)
            {
                WbxmlNode startTimeNode = new WbxmlNode(1063);
                startTimeNode.Text = this.StartTime;
                node.Add(startTimeNode);
            }

            if (this.Subject != null)
            {
                WbxmlNode subjectNode = new WbxmlNode(1062);
                subjectNode.Text = this.Subject;
                node.Add(subjectNode);
            }

            if (this.Uid != null)
            {
                WbxmlNode uidNode = new WbxmlNode(1064);
                uidNode.Text = this.Uid;
                node.Add(uidNode);
            }

            if (this.OrganizerName != null)
            {
                WbxmlNode organizerNameNode = new WbxmlNode(1050);
                organizerNameNode.Text = this.OrganizerName;
                node.Add(organizerNameNode);
            }

            if (this.OrganizerEmail != null)
            {
                WbxmlNode organizerEmailNode = new WbxmlNode(1049);
                organizerEmailNode.Text = this.OrganizerEmail;
                node.Add(organizerEmailNode);
            }

            // For nested parts, a non-null reference is enough to write a child, even when that
            // object itself holds no data.
            if (this.Attendees != null)
            {
                node.Add(this.Attendees.ToNode());
            }

            if (this.Location != null)
            {
                WbxmlNode locationNode = new WbxmlNode(1047);
                locationNode.Text = this.Location;
                node.Add(locationNode);
            }

            if (this.EndTime != null)
            {
                WbxmlNode endTimeNode = new WbxmlNode(1042);
                endTimeNode.Text = this.EndTime;
                node.Add(endTimeNode);
            }

            if (this.Recurrence != null)
            {
                node.Add(this.Recurrence.ToElement());
            }

            if (this.Body != null)
            {
                node.Add(this.Body.ToNode());
            }

            if (this.Categories != null)
            {
                node.Add(this.Categories.ToElement());
            }

            // Each numeric block tests only HasValue, so a stored 0 is still written. For example,
            // Sensitivity 0 gives a 1061 child with text "0".
            if (this.Sensitivity.HasValue != false)
            {
                WbxmlNode sensitivityNode = new WbxmlNode(1061);
                // The invariant culture fixes how digits are written, so the output does not
                // change with the thread's culture. For example, Reminder 15 always becomes "15".
                sensitivityNode.Text = this.Sensitivity.Value.ToString(CultureInfo.InvariantCulture);
                node.Add(sensitivityNode);
            }

            if (this.BusyStatus.HasValue != false)
            {
                WbxmlNode busyStatusNode = new WbxmlNode(1037);
                busyStatusNode.Text = this.BusyStatus.Value.ToString(CultureInfo.InvariantCulture);
                node.Add(busyStatusNode);
            }

            if (this.AllDayEvent.HasValue != false)
            {
                WbxmlNode allDayEventNode = new WbxmlNode(1030);
                allDayEventNode.Text = this.AllDayEvent.Value.ToString(CultureInfo.InvariantCulture);
                node.Add(allDayEventNode);
            }

            if (this.Reminder.HasValue != false)
            {
                WbxmlNode reminderNode = new WbxmlNode(1060);
                reminderNode.Text = this.Reminder.Value.ToString(CultureInfo.InvariantCulture);
                node.Add(reminderNode);
            }

            if (this.Exceptions != null)
            {
                // Exceptions is serialized with ToMessage, the only nested part here that uses
                // neither ToNode nor ToElement. It is placed between Reminder and MeetingStatus.
                node.Add(this.Exceptions.ToMessage());
            }

            if (this.MeetingStatus.HasValue != false)
            {
                WbxmlNode meetingStatusNode = new WbxmlNode(1048);
                meetingStatusNode.Text = this.MeetingStatus.Value.ToString(CultureInfo.InvariantCulture);
                node.Add(meetingStatusNode);
            }

            // NativeBodyType is written at the top level of this node, not into the body subtree
            // that was added earlier.
            if (this.NativeBodyType.HasValue != false)
            {
                WbxmlNode nativeBodyTypeNode = new WbxmlNode(4374);
                nativeBodyTypeNode.Text = this.NativeBodyType.Value.ToString(CultureInfo.InvariantCulture);
                node.Add(nativeBodyTypeNode);
            }

            if (this.LocationDetails != null)
            {
                node.Add(this.LocationDetails.ToNode());
            }

            // LocationDetails is the last block, so when it is set it is always the last child.
            return node;
        }

        /// <summary>
        /// Bridges from the untyped interface. other must be a non-null CalendarData, because the
        /// cast rejects any other IApplicationData type and CompareTo reads other's fields
        /// directly.
        /// </summary>
        public int CompareWith(IApplicationData other)
        {
            return this.CompareTo((CalendarData)other);
        }

        /// <summary>
        /// The field order is Uid, TimeZone, AllDayEvent, Body, BusyStatus, OrganizerName,
        /// OrganizerEmail, DtStamp, EndTime, Location, Reminder, Sensitivity, Subject, StartTime,
        /// MeetingStatus, Attendees, Categories, Recurrence, Exceptions, NativeBodyType,
        /// LocationDetails. The first field that differs decides the result. Results are only -1, 0
        /// or 1. Reordering these blocks changes how entries sort.
        /// </summary>
        public int CompareTo(CalendarData other)
        {
            // Every field uses the same three-way test. Missing on this side only gives -1,
            // missing on the other side only gives 1, missing on both falls through to the next
            // field, and present on both compares the values. So an entry with a null Uid sorts
            // before any entry that has a Uid, whatever its other fields hold.
            if (this.Uid == null && other.Uid != null)
            {
                return -1;
            }
            else if (this.Uid != null && other.Uid == null)
            {
                return 1;
            }
            else if (this.Uid != null && other.Uid != null)
            {
                // Ordinal comparison works on UTF-16 code units, so the culture argument has no
                // effect here. For example, "Z" (0x5A) sorts before "a" (0x61), and "a" sorts
                // before "ab".
                int result = String.Compare(this.Uid, other.Uid, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
                // The raw result is narrowed to -1 or 1. A tie of 0 does not return; it drops
                // through to the TimeZone test below.
                if (result < 0)
                {
                    return -1;
                }
                else if (result > 0)
                {
                    return 1;
                }
            }

            if (this.TimeZone == null && other.TimeZone != null)
            {
                return -1;
            }
            else if (this.TimeZone != null && other.TimeZone == null)
            {
                return 1;
            }
            else if (this.TimeZone != null && other.TimeZone != null)
            {
                int result = String.Compare(this.TimeZone, other.TimeZone, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
                if (result < 0)
                {
                    return -1;
                }
                else if (result > 0)
                {
                    return 1;
                }
            }

            if (this.AllDayEvent.HasValue == false && other.AllDayEvent.HasValue != false)
            {
                return -1;
            }
            else if (this.AllDayEvent.HasValue != false && other.AllDayEvent.HasValue == false)
            {
                return 1;
            }
            else if (this.AllDayEvent.HasValue != false && other.AllDayEvent.HasValue != false)
            {
                // The byte values are widened to int? so the comparison is numeric. The HasValue
                // checks inside the conditions always hold here, because the enclosing branch has
                // already required both values to be present.
                int? left = this.AllDayEvent;
                int? right = other.AllDayEvent;
                if (left.GetValueOrDefault() < right.GetValueOrDefault() && (left.HasValue && right.HasValue))
                {
                    return -1;
                }

                // The second test reuses the same variables with their roles swapped: right now
                // holds this side and left holds the other side, so the test asks whether this is
                // greater. With this 1 and other 0, the first test fails and this one returns 1.
                // With both 1, neither test returns and the comparison moves on to Body.
                right = this.AllDayEvent;
                left = other.AllDayEvent;
                if (right.GetValueOrDefault() > left.GetValueOrDefault() && (right.HasValue && left.HasValue))
                {
                    return 1;
                }
            }

            if (this.Body == null && other.Body != null)
            {
                return -1;
            }
            else if (this.Body != null && other.Body == null)
            {
                return 1;
            }
            else if (this.Body != null && other.Body != null)
            {
                // Bodies are ordered by BodyData.CompareTo below, and its result is narrowed to -1
                // or 1 in the same way.
                int result = this.Body.CompareTo(other.Body);
                if (result < 0)
                {
                    return -1;
                }
                else if (result > 0)
                {
                    return 1;
                }
            }

            if (this.BusyStatus.HasValue == false && other.BusyStatus.HasValue != false)
            {
                return -1;
            }
            else if (this.BusyStatus.HasValue != false && other.BusyStatus.HasValue == false)
            {
                return 1;
            }
            else if (this.BusyStatus.HasValue != false && other.BusyStatus.HasValue != false)
            {
                int? left = this.BusyStatus;
                int? right = other.BusyStatus;
                if (left.GetValueOrDefault() < right.GetValueOrDefault() && (left.HasValue && right.HasValue))
                {
                    return -1;
                }

                right = this.BusyStatus;
                left = other.BusyStatus;
                if (right.GetValueOrDefault() > left.GetValueOrDefault() && (right.HasValue && left.HasValue))
                {
                    return 1;
                }
            }

            if (this.OrganizerName == null && other.OrganizerName != null)
            {
                return -1;
            }
            else if (this.OrganizerName != null && other.OrganizerName == null)
            {
                return 1;
            }
            else if (this.OrganizerName != null && other.OrganizerName != null)
            {
                int result = String.Compare(this.OrganizerName, other.OrganizerName, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
                if (result < 0)
                {
                    return -1;
                }
                else if (result > 0)
                {
                    return 1;
                }
            }

            if (this.OrganizerEmail == null && other.OrganizerEmail != null)
            {
                return -1;
            }
            else if (this.OrganizerEmail != null && other.OrganizerEmail == null)
            {
                return 1;
            }
            else if (this.OrganizerEmail != null && other.OrganizerEmail != null)
            {
                int result = String.Compare(this.OrganizerEmail, other.OrganizerEmail, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
                if (result < 0)
                {
                    return -1;
                }
                else if (result > 0)
                {
                    return 1;
                }
            }

            if (this.DtStamp == null && other.DtStamp != null)
            {
                return -1;
            }
            else if (this.DtStamp != null && other.DtStamp == null)
            {
                return 1;
            }
            else if (this.DtStamp != null && other.DtStamp != null)
            {
                int result = String.Compare(this.DtStamp, other.DtStamp, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
                if (result < 0)
                {
                    return -1;
                }
                else if (result > 0)
                {
                    return 1;
                }
            }

            if (this.EndTime == null && other.EndTime != null)
            {
                return -1;
            }
            else if (this.EndTime != null && other.EndTime == null)
            {
                return 1;
            }
            else if (this.EndTime != null && other.EndTime != null)
            {
                int result = String.Compare(this.EndTime, other.EndTime, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
                if (result < 0)
                {
                    return -1;
                }
                else if (result > 0)
                {
                    return 1;
                }
            }

            if (this.Location == null && other.Location != null)
            {
                return -1;
            }
            else if (this.Location != null && other.Location == null)
            {
                return 1;
            }
            else if (this.Location != null && other.Location != null)
            {
                int result = String.Compare(this.Location, other.Location, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
                if (result < 0)
                {
                    return -1;
                }
                else if (result > 0)
                {
                    return 1;
                }
            }

            if (this.Reminder.HasValue == false && other.Reminder.HasValue != false)
            {
                return -1;
            }
            else if (this.Reminder.HasValue != false && other.Reminder.HasValue == false)
            {
                return 1;
            }
            else if (this.Reminder.HasValue != false && other.Reminder.HasValue != false)
            {
                // Reminder stays a uint rather than being widened to int, so large values still
                // order correctly. For example, 3000000000 compares above 1.
                uint? left = this.Reminder;
                uint? right = other.Reminder;
                if (left.GetValueOrDefault() < right.GetValueOrDefault() && (left.HasValue && right.HasValue))
                {
                    return -1;
                }

                right = this.Reminder;
                left = other.Reminder;
                if (right.GetValueOrDefault() > left.GetValueOrDefault() && (right.HasValue && left.HasValue))
                {
                    return 1;
                }
            }

            if (this.Sensitivity.HasValue == false && other.Sensitivity.HasValue != false)
            {
                return -1;
            }
            else if (this.Sensitivity.HasValue != false && other.Sensitivity.HasValue == false)
            {
                return 1;
            }
            else if (this.Sensitivity.HasValue != false && other.Sensitivity.HasValue != false)
            {
                // Sensitivity follows the same widen-then-swap pattern as AllDayEvent. For
                // example, this 2 and other 1 returns 1 from the second test.
                int? left = this.Sensitivity;
                int? right = other.Sensitivity;
                if (left.GetValueOrDefault() < right.GetValueOrDefault() && (left.HasValue && right.HasValue))
                {
                    return -1;
                }

                right = this.Sensitivity;
                left = other.Sensitivity;
                if (right.GetValueOrDefault() > left.GetValueOrDefault() && (right.HasValue && left.HasValue))
                {
                    return 1;
                }
            }

            if (this.Subject == null && other.Subject != null)
            {
                return -1;
            }
            else if (this.Subject != null && other.Subject == null)
            {
                return 1;
            }
            else if (this.Subject != null && other.Subject != null)
            {
                int result = String.Compare(this.Subject, other.Subject, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
                if (result < 0)
                {
                    return -1;
                }
                else if (result > 0)
                {
                    return 1;
                }
            }

            if (this.StartTime == null && other.StartTime != null)
            {
                return -1;
            }
            else if (this.StartTime != null && other.StartTime == null)
            {
                return 1;
            }
            else if (this.StartTime != null && other.StartTime != null)
            {
                int result = String.Compare(this.StartTime, other.StartTime, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
                if (result < 0)
                {
                    return -1;
                }
                else if (result > 0)
                {
                    return 1;
                }
            }

            if (this.MeetingStatus.HasValue == false && other.MeetingStatus.HasValue != false)
            {
                return -1;
            }
            else if (this.MeetingStatus.HasValue != false && other.MeetingStatus.HasValue == false)
            {
                return 1;
            }
            else if (this.MeetingStatus.HasValue != false && other.MeetingStatus.HasValue != false)
            {
                int? left = this.MeetingStatus;
                int? right = other.MeetingStatus;
                if (left.GetValueOrDefault() < right.GetValueOrDefault() && (left.HasValue && right.HasValue))
                {
                    return -1;
                }

                right = this.MeetingStatus;
                left = other.MeetingStatus;
                if (right.GetValueOrDefault() > left.GetValueOrDefault() && (right.HasValue && left.HasValue))
                {
                    return 1;
                }
            }

            if (this.Attendees == null && other.Attendees != null)
            {
                return -1;
            }
            else if (this.Attendees != null && other.Attendees == null)
            {
                return 1;
            }
            else if (this.Attendees != null && other.Attendees != null)
            {
                // Attendees, Categories, Recurrence, Exceptions and LocationDetails defer to their
                // own CompareTo. Only the sign of that result is used, so those types may return
                // any magnitude.
                int result = this.Attendees.CompareTo(other.Attendees);
                if (result < 0)
                {
                    return -1;
                }
                else if (result > 0)
                {
                    return 1;
                }
            }

            if (this.Categories == null && other.Categories != null)
            {
                return -1;
            }
            else if (this.Categories != null && other.Categories == null)
            {
                return 1;
            }
            else if (this.Categories != null && other.Categories != null)
            {
                int result = this.Categories.CompareTo(other.Categories);
                if (result < 0)
                {
                    return -1;
                }
                else if (result > 0)
                {
                    return 1;
                }
            }

            if (this.Recurrence == null && other.Recurrence != null)
            {
                return -1;
            }
            else if (this.Recurrence != null && other.Recurrence == null)
            {
                return 1;
            }
            else if (this.Recurrence != null && other.Recurrence != null)
            {
                int result = this.Recurrence.CompareTo(other.Recurrence);
                if (result < 0)
                {
                    return -1;
                }
                else if (result > 0)
                {
                    return 1;
                }
            }

            if (this.Exceptions == null && other.Exceptions != null)
            {
                return -1;
            }
            else if (this.Exceptions != null && other.Exceptions == null)
            {
                return 1;
            }
            else if (this.Exceptions != null && other.Exceptions != null)
            {
                int result = this.Exceptions.CompareTo(other.Exceptions);
                if (result < 0)
                {
                    return -1;
                }
                else if (result > 0)
                {
                    return 1;
                }
            }

            if (this.NativeBodyType.HasValue == false && other.NativeBodyType.HasValue != false)
            {
                return -1;
            }
            else if (this.NativeBodyType.HasValue != false && other.NativeBodyType.HasValue == false)
            {
                return 1;
            }
            else if (this.NativeBodyType.HasValue != false && other.NativeBodyType.HasValue != false)
            {
                uint? left = this.NativeBodyType;
                uint? right = other.NativeBodyType;
                if (left.GetValueOrDefault() < right.GetValueOrDefault() && (left.HasValue && right.HasValue))
                {
                    return -1;
                }

                right = this.NativeBodyType;
                left = other.NativeBodyType;
                if (right.GetValueOrDefault() > left.GetValueOrDefault() && (right.HasValue && left.HasValue))
                {
                    return 1;
                }
            }

            if (this.LocationDetails == null && other.LocationDetails != null)
            {
                return -1;
            }
            else if (this.LocationDetails != null && other.LocationDetails == null)
            {
                return 1;
            }
            else if (this.LocationDetails != null && other.LocationDetails != null)
            {
                int result = this.LocationDetails.CompareTo(other.LocationDetails);
                if (result < 0)
                {
                    return -1;
                }
                else if (result > 0)
                {
                    return 1;
                }
            }

            // Reached only when every field is either missing on both sides or equal on both
            // sides. For example, two new CalendarData() instances compare as 0.
            return 0;
        }
    }

    /// <summary>
    /// Holds the body subtree. CalendarData builds one from its 4362 child and writes it back
    /// through ToNode under the same 4362 code.
    /// </summary>
    internal sealed class BodyData : IComparable<BodyData>
    {
        /// <summary>
        /// Same convention as CalendarData: null means the child was absent, and ToNode then omits
        /// it.
        /// </summary>
        internal uint? Type;
        internal uint? EstimatedDataSize;
        internal bool? Truncated;
        internal string Data;
        internal uint? Part;
        internal string Preview;

        /// <summary>
        /// Reads the same way as CalendarData's constructor. Unknown codes are skipped, a repeated
        /// code keeps the later value, and numeric text is parsed with the current culture and can
        /// throw FormatException or OverflowException.
        /// </summary>
        internal BodyData(WbxmlNode node)
        {
            foreach (WbxmlNode child in node.Children)
            {
                switch (child.Tag)
                {
                    case 4358:
                        this.Type = child.Text == null ? new uint?() : uint.Parse(child.Text);
                        break;
                    case 4364:
                        this.EstimatedDataSize = child.Text == null ? new uint?() : uint.Parse(child.Text);
                        break;
                    case 4365:
                        // Only text that parses as integer 0 gives false. Null text gives true,
                        // because the short-circuit skips the parse, and any other integer such as
                        // "1" or "-3" also gives true. Text that is not an integer, such as "yes",
                        // throws FormatException.
                        this.Truncated = !(child.Text != null && Int32.Parse(child.Text) == 0);
                        break;
                    case 4363:
                        this.Data = child.Text;
                        break;
                    case 5137:
                        this.Part = child.Text == null ? new uint?() : uint.Parse(child.Text);
                        break;
                    case 4376:
                        this.Preview = child.Text;
                        break;
                }
            }
        }

        /// <summary>
        /// An empty body. ToNode on it yields a 4362 node with no children.
        /// </summary>
        public BodyData()
        {
        }

        /// <summary>
        /// Writes a new 4362 node with children in the order Type, EstimatedDataSize, Truncated,
        /// Data, Part, Preview, skipping absent fields. Numbers are written with the invariant
        /// culture.
        /// </summary>
        public WbxmlNode ToNode()
        {
            WbxmlNode node = new WbxmlNode(4362);
            if (this.Type.HasValue != false)
            {
                WbxmlNode typeNode = new WbxmlNode(4358);
                typeNode.Text = this.Type.Value.ToString(CultureInfo.InvariantCulture);
                node.Add(typeNode);
            }

            if (this.EstimatedDataSize.HasValue != false)
            {
                WbxmlNode sizeNode = new WbxmlNode(4364);
                sizeNode.Text = this.EstimatedDataSize.Value.ToString(CultureInfo.InvariantCulture);
                node.Add(sizeNode);
            }

            if (this.Truncated.HasValue != false)
            {
                WbxmlNode truncatedNode = new WbxmlNode(4365);
                // When this child is read back, the constructor turns it into false only when its
                // text parses as the integer 0. Null text or any other integer becomes true.
                truncatedNode.Text = this.Truncated.Value == true ? AR.A(42) : AR.A(39);
                node.Add(truncatedNode);
            }

            if (this.Data != null)
            {
                WbxmlNode dataNode = new WbxmlNode(4363);
                dataNode.Text = this.Data;
                node.Add(dataNode);
            }

            if (this.Part.HasValue != false)
            {
                WbxmlNode partNode = new WbxmlNode(5137);
                partNode.Text = this.Part.Value.ToString(CultureInfo.InvariantCulture);
                node.Add(partNode);
            }

            if (this.Preview != null)
            {
                WbxmlNode previewNode = new WbxmlNode(4376);
                previewNode.Text = this.Preview;
                node.Add(previewNode);
            }

            return node;
        }

        /// <summary>
        /// Orders bodies by Type, EstimatedDataSize, Truncated, Data, Part, then Preview, using
        /// CalendarData's rule: missing sorts before present, the first difference decides, and
        /// results are -1, 0 or 1. other must not be null.
        /// </summary>
        public int CompareTo(BodyData other)
        {
            if (this.Type.HasValue == false && other.Type.HasValue != false)
            {
                return -1;
            }
            else if (this.Type.HasValue != false && other.Type.HasValue == false)
            {
                return 1;
            }
            else if (this.Type.HasValue != false && other.Type.HasValue != false)
            {
                uint? left = this.Type;
                uint? right = other.Type;
                if (left.GetValueOrDefault() < right.GetValueOrDefault() && (left.HasValue && right.HasValue))
                {
                    return -1;
                }

                right = this.Type;
                left = other.Type;
                if (right.GetValueOrDefault() > left.GetValueOrDefault() && (right.HasValue && left.HasValue))
                {
                    return 1;
                }
            }

            if (this.EstimatedDataSize.HasValue == false && other.EstimatedDataSize.HasValue != false)
            {
                return -1;
            }
            else if (this.EstimatedDataSize.HasValue != false && other.EstimatedDataSize.HasValue == false)
            {
                return 1;
            }
            else if (this.EstimatedDataSize.HasValue != false && other.EstimatedDataSize.HasValue != false)
            {
                uint? left = this.EstimatedDataSize;
                uint? right = other.EstimatedDataSize;
                if (left.GetValueOrDefault() < right.GetValueOrDefault() && (left.HasValue && right.HasValue))
                {
                    return -1;
                }

                right = this.EstimatedDataSize;
                left = other.EstimatedDataSize;
                if (right.GetValueOrDefault() > left.GetValueOrDefault() && (right.HasValue && left.HasValue))
                {
                    return 1;
                }
            }

            if (this.Truncated.HasValue == false && other.Truncated.HasValue != false)
            {
                return -1;
            }
            else if (this.Truncated.HasValue != false && other.Truncated.HasValue == false)
            {
                return 1;
            }
            else if (this.Truncated.HasValue != false && other.Truncated.HasValue != false)
            {
                // false sorts before true. This false and other true give -1, the reverse gives 1,
                // and equal flags move on to Data.
                if (other.Truncated.Value == true && this.Truncated.Value == false)
                {
                    return -1;
                }
                else if (this.Truncated.Value == true && other.Truncated.Value == false)
                {
                    return 1;
                }
            }

            if (this.Data == null && other.Data != null)
            {
                return -1;
            }
            else if (this.Data != null && other.Data == null)
            {
                return 1;
            }
            else if (this.Data != null && other.Data != null)
            {
                // Data is compared in full, code unit by code unit, so two long bodies that differ
                // only near the end are scanned up to that point.
                int result = String.Compare(this.Data, other.Data, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
                if (result < 0)
                {
                    return -1;
                }
                else if (result > 0)
                {
                    return 1;
                }
            }

            if (this.Part.HasValue == false && other.Part.HasValue != false)
            {
                return -1;
            }
            else if (this.Part.HasValue != false && other.Part.HasValue == false)
            {
                return 1;
            }
            else if (this.Part.HasValue != false && other.Part.HasValue != false)
            {
                uint? left = this.Part;
                uint? right = other.Part;
                if (left.GetValueOrDefault() < right.GetValueOrDefault() && (left.HasValue && right.HasValue))
                {
                    return -1;
                }

                right = this.Part;
                left = other.Part;
                if (right.GetValueOrDefault() > left.GetValueOrDefault() && (right.HasValue && left.HasValue))
                {
                    return 1;
                }
            }

            if (this.Preview == null && other.Preview != null)
            {
                return -1;
            }
            else if (this.Preview != null && other.Preview == null)
            {
                return 1;
            }
            else if (this.Preview != null && other.Preview != null)
            {
                int result = String.Compare(this.Preview, other.Preview, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
                if (result < 0)
                {
                    return -1;
                }
                else if (result > 0)
                {
                    return 1;
                }
            }

            // Every body field is missing on both sides or equal on both sides.
            return 0;
        }
    }
}
