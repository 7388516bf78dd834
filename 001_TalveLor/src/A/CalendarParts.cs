/*
 * Converts three kinds of calendar data between WbxmlNode trees and typed fields, and gives each
 * kind a total ordering. Each class reads a node in its internal constructor by matching each
 * child's numeric Tag to a field. ToElement goes the other way and builds a fresh node from the
 * fields that are set. CompareTo orders two instances field by field in a fixed order, and an
 * unset field sorts before a set one. The parameterless constructors leave every field null, so a
 * caller can fill the fields by hand and then call ToElement.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using TalveLor;

namespace A
{
        /// <summary>
        /// Attendee record with four optional fields; a null field means the source node had no
        /// child with that tag, or that child had no text.
        /// </summary>
        internal sealed class CalendarAttendee : IComparable<CalendarAttendee>
        {
            internal string Email;
            internal string Name;
            internal byte? Status;
            internal byte? Type;

            /// <summary>
            /// Children are read in document order, so a repeated tag overwrites the earlier value
            /// and the last one wins. Children with tags not listed in the switch are skipped
            /// without error.
            /// </summary>
            internal CalendarAttendee(WbxmlNode element)
            {
                foreach (WbxmlNode child in element.Children)
                {
                    switch (child.Tag)
                    {
                        case 1033:
                            Email = child.Text;
                            break;
                        case 1034:
                            Name = child.Text;
                            break;
                        case 1065:
                            // A child whose Text is null leaves the field null rather than
                            // failing. Text that is not a whole number in the byte range 0 to 255
                            // makes Byte.Parse throw, for example "256" or "-1", and the throw
                            // aborts construction.
                            Status = child.Text != null ? Byte.Parse(child.Text) : null;
                            break;
                        case 1066:
                            Type = child.Text != null ? Byte.Parse(child.Text) : null;
                            break;
                    }
                }
            }

            /// <summary>
            /// Leaves every field null, so ToElement on a fresh instance returns the outer node
            /// with no children.
            /// </summary>
            public CalendarAttendee()
            {
            }

            /// <summary>
            /// Builds a new node on every call. A child is emitted only for each non-null field, so
            /// a field read as null by the constructor comes back out as an absent child.
            /// </summary>
            public WbxmlNode
            ToElement()
            {
                WbxmlNode element = new WbxmlNode(1032);

                if (Email != null)
                {
                    WbxmlNode child = new WbxmlNode(1033);

                    child.Text = Email;

                    element.Add(child);
                }

                if (Name != null)
                {
                    WbxmlNode child = new WbxmlNode(1034);

                    child.Text = Name;

                    element.Add(child);
                }

                if (Status != null)
                {
                    WbxmlNode child = new WbxmlNode(1065);

                    // Writes the byte with the invariant culture, so the text is plain decimal
                    // digits whatever the thread culture is.
                    child.Text = Status.Value.ToString(CultureInfo.InvariantCulture);

                    element.Add(child);
                }

                if (Type != null)
                {
                    WbxmlNode child = new WbxmlNode(1066);

                    child.Text = Type.Value.ToString(CultureInfo.InvariantCulture);

                    element.Add(child);
                }

                return (element);
            }

            /// <summary>
            /// Orders first by Email, then Name, then Status, then Type, and returns 0 only when
            /// all four match. At each step null sorts before any value, and the next field is
            /// consulted only on a tie. The argument must not be null, because other's fields are
            /// read without a check.
            /// </summary>
            public int CompareTo(CalendarAttendee other)
            {
                // These paired null checks come before the value compare because the lifted < and
                // > on nullable values return false when either side is null. Without them a null
                // field would tie with every value and fall through to the next field.
                if (Email == null && other.Email != null)
                {
                    return (-1);
                }

                if (Email != null && other.Email == null)
                {
                    return (1);
                }

                if (Email != null && other.Email != null)
                {
                    // Ordinal compare works on raw character codes, with no culture or case
                    // folding. For example "Z" sorts before "a" because 90 is less than 97.
                    int result = String.Compare(Email, other.Email, StringComparison.Ordinal);

                    if (result < 0)
                    {
                        return (-1);
                    }

                    if (result > 0)
                    {
                        return (1);
                    }
                }

                // Name is consulted only when both Emails are null, or when they are equal under
                // ordinal comparison.
                if (Name == null && other.Name != null)
                {
                    return (-1);
                }

                if (Name != null && other.Name == null)
                {
                    return (1);
                }

                if (Name != null && other.Name != null)
                {
                    int result = String.Compare(Name, other.Name, StringComparison.Ordinal);

                    if (result < 0)
                    {
                        return (-1);
                    }

                    if (result > 0)
                    {
                        return (1);
                    }
                }

                if (Status == null && other.Status != null)
                {
                    return (-1);
                }

                if (Status != null && other.Status == null)
                {
                    return (1);
                }

                if (Status != null && other.Status != null)
                {
                    // Both sides are known to be non-null here, so the lifted comparison gives a
                    // real numeric result.
                    if (Status < other.Status)
                    {
                        return (-1);
                    }

                    if (Status > other.Status)
                    {
                        return (1);
                    }
                }

                if (Type == null && other.Type != null)
                {
                    return (-1);
                }

                if (Type != null && other.Type == null)
                {
                    return (1);
                }

                if (Type != null && other.Type != null)
                {
                    if (Type < other.Type)
                    {
                        return (-1);
                    }

                    if (Type > other.Type)
                    {
                        return (1);
                    }
                }

                // All four fields matched, including the case where both sides are null in the
                // same places.
                return (0);
            }
        }

        /// <summary>
        /// Holds a list of strings that is read from and written to repeated children with one tag.
        /// </summary>
        internal sealed class CalendarCategories : IComparable<CalendarCategories>
        {
            /// <summary>
            /// Stays null when the source node has no matching child. Both null and an empty list
            /// produce a node with no children, yet CompareTo still orders null before an empty
            /// list.
            /// </summary>
            internal List<string> Items;

            /// <summary>
            /// Every child with the matching tag is appended in document order, including
            /// duplicates. Other tags are ignored.
            /// </summary>
            internal CalendarCategories(WbxmlNode element)
            {
                foreach (WbxmlNode child in element.Children)
                {
                    if (child.Tag == 1039)
                    {
                        // The list is created lazily, only on the first matching child, so a node
                        // without such children leaves Items null.
                        if (Items == null)
                        {
                            Items = new List<string>();
                        }

                        // Text is added as it stands, so a child without text adds a null entry.
                        Items.Add(child.Text);
                    }
                }
            }

            public CalendarCategories()
            {
            }

            /// <summary>
            /// Writes one child per entry in list order. The list is neither sorted nor
            /// de-duplicated on output.
            /// </summary>
            public WbxmlNode
            ToElement()
            {
                WbxmlNode element = new WbxmlNode(1038);

                if (Items != null)
                {
                    foreach (string item in Items)
                    {
                        WbxmlNode child = new WbxmlNode(1039);

                        child.Text = item;

                        element.Add(child);
                    }
                }

                return (element);
            }

            /// <summary>
            /// Treats Items as an unordered collection. Null sorts first, then the shorter list
            /// sorts first, and equal lengths are compared after sorting. For example ["b"] against
            /// ["a","c"] gives -1 from the count check alone, and ["b","a"] against ["a","b"] gives
            /// 0. The argument must not be null.
            /// </summary>
            public int CompareTo(CalendarCategories other)
            {
                if (Items == null && other.Items != null)
                {
                    return (-1);
                }

                if (Items != null && other.Items == null)
                {
                    return (1);
                }

                if (Items != null && other.Items != null)
                {
                    // Count is checked before any content, so a short list sorts first even when
                    // its strings are larger.
                    if (Items.Count < other.Items.Count)
                    {
                        return (-1);
                    }

                    if (Items.Count > other.Items.Count)
                    {
                        return (1);
                    }

                    // Copies are sorted so that neither instance's Items is reordered. The Count
                    // check above makes both arrays the same length, so the loop can index them
                    // together.
                    string[] mine = Items.ToArray();
                    string[] theirs = other.Items.ToArray();

                    Array.Sort(mine, StringComparer.Ordinal);
                    Array.Sort(theirs, StringComparer.Ordinal);

                    // Both arrays are already in sorted order here, so the first differing
                    // position decides the result. For example sorted ["a","c"] against ["a","d"]
                    // returns -1 at index 1.
                    for (int index = 0; index < mine.Length; index ++)
                    {
                        int result = String.Compare(mine[index], theirs[index], StringComparison.Ordinal);

                        if (result < 0)
                        {
                            return (-1);
                        }

                        if (result > 0)
                        {
                            return (1);
                        }
                    }
                }

                // The same count and the same sorted contents count as equal, whatever the
                // original order was.
                return (0);
            }
        }

        /// <summary>
        /// Recurrence pattern stored as eleven optional fields. Until is the only one kept as raw
        /// text; the others are parsed as unsigned numbers.
        /// </summary>
        internal sealed class CalendarRecurrence : IComparable<CalendarRecurrence>
        {
            internal Byte? Type;
            internal UInt32? Occurrences;
            internal UInt32? Interval;
            internal Byte? WeekOfMonth;
            internal Byte? DayOfWeek;
            internal Byte? MonthOfYear;
            internal string Until;
            internal Byte? DayOfMonth;
            internal Byte? CalendarType;
            internal Byte? IsLeapMonth;
            internal Byte? FirstDayOfWeek;

            /// <summary>
            /// As in the attendee constructor, the last child with a given tag wins, unknown tags
            /// are skipped, and a child without text leaves the field null.
            /// </summary>
            internal CalendarRecurrence(WbxmlNode element)
            {
                foreach (WbxmlNode child in element.Children)
                {
                    switch (child.Tag)
                    {
                        case 1052:
                            Type = child.Text != null ? Byte.Parse(child.Text) : null;
                            break;
                        case 1054:
                            // Occurrences and Interval accept values up to UInt32.MaxValue. A
                            // leading minus sign or a non-numeric string makes UInt32.Parse throw.
                            Occurrences = child.Text != null ? UInt32.Parse(child.Text) : null;
                            break;
                        case 1055:
                            Interval = child.Text != null ? UInt32.Parse(child.Text) : null;
                            break;
                        case 1058:
                            WeekOfMonth = child.Text != null ? Byte.Parse(child.Text) : null;
                            break;
                        case 1056:
                            DayOfWeek = child.Text != null ? Byte.Parse(child.Text) : null;
                            break;
                        case 1059:
                            MonthOfYear = child.Text != null ? Byte.Parse(child.Text) : null;
                            break;
                        case 1053:
                            // Until is stored without parsing or validation, so any text is
                            // accepted and later written back unchanged.
                            Until = child.Text;
                            break;
                        case 1057:
                            DayOfMonth = child.Text != null ? Byte.Parse(child.Text) : null;
                            break;
                        case 1079:
                            CalendarType = child.Text != null ? Byte.Parse(child.Text) : null;
                            break;
                        case 1080:
                            IsLeapMonth = child.Text != null ? Byte.Parse(child.Text) : null;
                            break;
                        case 1081:
                            FirstDayOfWeek = child.Text != null ? Byte.Parse(child.Text) : null;
                            break;
                    }
                }
            }

            /// <summary>
            /// Leaves all eleven fields null, so a caller sets only the fields it needs before
            /// calling ToElement.
            /// </summary>
            public CalendarRecurrence()
            {
            }

            /// <summary>
            /// Children are written in a fixed order that does not depend on the order the source
            /// node used. Until comes right after Interval here, which differs from its place in
            /// CompareTo.
            /// </summary>
            public WbxmlNode
            ToElement()
            {
                WbxmlNode element = new WbxmlNode(1051);

                if (Type != null)
                {
                    WbxmlNode child = new WbxmlNode(1052);

                    child.Text = Type.Value.ToString(CultureInfo.InvariantCulture);

                    element.Add(child);
                }

                if (Occurrences != null)
                {
                    WbxmlNode child = new WbxmlNode(1054);

                    child.Text = Occurrences.Value.ToString(CultureInfo.InvariantCulture);

                    element.Add(child);
                }

                if (Interval != null)
                {
                    WbxmlNode child = new WbxmlNode(1055);

                    child.Text = Interval.Value.ToString(CultureInfo.InvariantCulture);

                    element.Add(child);
                }

                // Until is the one string field, so it is tested for null and copied as it stands
                // instead of being formatted.
                if (Until != null)
                {
                    WbxmlNode child = new WbxmlNode(1053);

                    child.Text = Until;

                    element.Add(child);
                }

                if (WeekOfMonth != null)
                {
                    WbxmlNode child = new WbxmlNode(1058);

                    child.Text = WeekOfMonth.Value.ToString(CultureInfo.InvariantCulture);

                    element.Add(child);
                }

                if (DayOfWeek != null)
                {
                    WbxmlNode child = new WbxmlNode(1056);

                    child.Text = DayOfWeek.Value.ToString(CultureInfo.InvariantCulture);

                    element.Add(child);
                }

                if (MonthOfYear != null)
                {
                    WbxmlNode child = new WbxmlNode(1059);

                    child.Text = MonthOfYear.Value.ToString(CultureInfo.InvariantCulture);

                    element.Add(child);
                }

                if (DayOfMonth != null)
                {
                    WbxmlNode child = new WbxmlNode(1057);

                    child.Text = DayOfMonth.Value.ToString(CultureInfo.InvariantCulture);

                    element.Add(child);
                }

                if (CalendarType != null)
                {
                    WbxmlNode child = new WbxmlNode(1079);

                    child.Text = CalendarType.Value.ToString(CultureInfo.InvariantCulture);

                    element.Add(child);
                }

                if (IsLeapMonth != null)
                {
                    WbxmlNode child = new WbxmlNode(1080);

                    child.Text = IsLeapMonth.Value.ToString(CultureInfo.InvariantCulture);

                    element.Add(child);
                }

                if (FirstDayOfWeek != null)
                {
                    WbxmlNode child = new WbxmlNode(1081);

                    child.Text = FirstDayOfWeek.Value.ToString(CultureInfo.InvariantCulture);

                    element.Add(child);
                }

                return (element);
            }

            /// <summary>
            /// Compares Type, Occurrences, Interval, WeekOfMonth, DayOfWeek, MonthOfYear, Until,
            /// DayOfMonth, CalendarType, IsLeapMonth and FirstDayOfWeek in that order. The first
            /// field that differs decides, and null sorts before any value. The argument must not
            /// be null.
            /// </summary>
            public int CompareTo(CalendarRecurrence other)
            {
                // Same three-step pattern as the other comparers. The explicit null cases are
                // needed because the lifted operators return false on null and would otherwise let
                // a null field tie with any number.
                if (Type == null && other.Type != null)
                {
                    return (-1);
                }

                if (Type != null && other.Type == null)
                {
                    return (1);
                }

                if (Type != null && other.Type != null)
                {
                    if (Type < other.Type)
                    {
                        return (-1);
                    }

                    if (Type > other.Type)
                    {
                        return (1);
                    }
                }

                if (Occurrences == null && other.Occurrences != null)
                {
                    return (-1);
                }

                if (Occurrences != null && other.Occurrences == null)
                {
                    return (1);
                }

                if (Occurrences != null && other.Occurrences != null)
                {
                    if (Occurrences < other.Occurrences)
                    {
                        return (-1);
                    }

                    if (Occurrences > other.Occurrences)
                    {
                        return (1);
                    }
                }

                if (Interval == null && other.Interval != null)
                {
                    return (-1);
                }

                if (Interval != null && other.Interval == null)
                {
                    return (1);
                }

                if (Interval != null && other.Interval != null)
                {
                    if (Interval < other.Interval)
                    {
                        return (-1);
                    }

                    if (Interval > other.Interval)
                    {
                        return (1);
                    }
                }

                if (WeekOfMonth == null && other.WeekOfMonth != null)
                {
                    return (-1);
                }

                if (WeekOfMonth != null && other.WeekOfMonth == null)
                {
                    return (1);
                }

                if (WeekOfMonth != null && other.WeekOfMonth != null)
                {
                    if (WeekOfMonth < other.WeekOfMonth)
                    {
                        return (-1);
                    }

                    if (WeekOfMonth > other.WeekOfMonth)
                    {
                        return (1);
                    }
                }

                if (DayOfWeek == null && other.DayOfWeek != null)
                {
                    return (-1);
                }

                if (DayOfWeek != null && other.DayOfWeek == null)
                {
                    return (1);
                }

                if (DayOfWeek != null && other.DayOfWeek != null)
                {
                    if (DayOfWeek < other.DayOfWeek)
                    {
                        return (-1);
                    }

                    if (DayOfWeek > other.DayOfWeek)
                    {
                        return (1);
                    }
                }

                if (MonthOfYear == null && other.MonthOfYear != null)
                {
                    return (-1);
                }

                if (MonthOfYear != null && other.MonthOfYear == null)
                {
                    return (1);
                }

                if (MonthOfYear != null && other.MonthOfYear != null)
                {
                    if (MonthOfYear < other.MonthOfYear)
                    {
                        return (-1);
                    }

                    if (MonthOfYear > other.MonthOfYear)
                    {
                        return (1);
                    }
                }

                // Until takes its place in the middle of the chain, so two patterns that differ
                // only after MonthOfYear are ordered by this text.
                if (Until == null && other.Until != null)
                {
                    return (-1);
                }

                if (Until != null && other.Until == null)
                {
                    return (1);
                }

                if (Until != null && other.Until != null)
                {
                    // Until is compared as text by character code, not as a parsed value. For
                    // example "10" sorts before "9" because '1' is less than '9'.
                    int result = String.Compare(Until, other.Until, StringComparison.Ordinal);

                    if (result < 0)
                    {
                        return (-1);
                    }

                    if (result > 0)
                    {
                        return (1);
                    }
                }

                if (DayOfMonth == null && other.DayOfMonth != null)
                {
                    return (-1);
                }

                if (DayOfMonth != null && other.DayOfMonth == null)
                {
                    return (1);
                }

                if (DayOfMonth != null && other.DayOfMonth != null)
                {
                    if (DayOfMonth < other.DayOfMonth)
                    {
                        return (-1);
                    }

                    if (DayOfMonth > other.DayOfMonth)
                    {
                        return (1);
                    }
                }

                if (CalendarType == null && other.CalendarType != null)
                {
                    return (-1);
                }

                if (CalendarType != null && other.CalendarType == null)
                {
                    return (1);
                }

                if (CalendarType != null && other.CalendarType != null)
                {
                    if (CalendarType < other.CalendarType)
                    {
                        return (-1);
                    }

                    if (CalendarType > other.CalendarType)
                    {
                        return (1);
                    }
                }

                if (IsLeapMonth == null && other.IsLeapMonth != null)
                {
                    return (-1);
                }

                if (IsLeapMonth != null && other.IsLeapMonth == null)
                {
                    return (1);
                }

                if (IsLeapMonth != null && other.IsLeapMonth != null)
                {
                    if (IsLeapMonth < other.IsLeapMonth)
                    {
                        return (-1);
                    }

                    if (IsLeapMonth > other.IsLeapMonth)
                    {
                        return (1);
                    }
                }

                if (FirstDayOfWeek == null && other.FirstDayOfWeek != null)
                {
                    return (-1);
                }

                if (FirstDayOfWeek != null && other.FirstDayOfWeek == null)
                {
                    return (1);
                }

                if (FirstDayOfWeek != null && other.FirstDayOfWeek != null)
                {
                    if (FirstDayOfWeek < other.FirstDayOfWeek)
                    {
                        return (-1);
                    }

                    if (FirstDayOfWeek > other.FirstDayOfWeek)
                    {
                        return (1);
                    }
                }

                // Reached only when all eleven fields are pairwise equal or null on both sides.
                return (0);
            }
        }
    }
