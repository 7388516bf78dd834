/*
 * Converts a task recurrence between a WbxmlNode tree and a flat set of nullable fields, and gives
 * those records a total ordering. The constructor reads each child node's numeric tag and text
 * into a field, ToNode rebuilds a node with tag 2319 from whichever fields are set, and CompareTo
 * orders two records field by field. Reading and writing use the same tag number for each field,
 * so a node read and then written keeps its values. Children with tags the switch does not list
 * are dropped.
 */
using System;
using System.Globalization;
using TalveLor;

namespace A
{
    /// <summary>
    /// Holds one recurrence as plain mutable fields with no checks between them, so any mix of set
    /// and unset values can exist; null always means "not present" rather than zero.
    /// </summary>
    internal sealed class TaskRecurrence : IComparable<TaskRecurrence>
    {
        /// <summary>
        /// Each byte field accepts only 0 to 255 when parsed; a child text such as "300" makes
        /// byte.Parse throw OverflowException and stops the constructor.
        /// </summary>
        internal byte? RecurrenceType, DayOfMonth, WeekOfMonth, MonthOfYear, Regenerate, DeadOccur, CalendarType, IsLeapMonth, FirstDayOfWeek;
        /// <summary>
        /// Start and Until are kept as raw text and are never parsed, so ToNode writes back exactly
        /// what was read.
        /// </summary>
        internal string Start, Until;
        /// <summary>
        /// Occurrences and Interval are unsigned, so negative text like "-1" throws
        /// OverflowException from uint.Parse instead of being stored.
        /// </summary>
        internal uint? Occurrences, Interval;
        internal byte? DayOfWeek;

        /// <summary>
        /// Does not check the tag of the node passed in, only its children, so any node with
        /// matching child tags can be read.
        /// </summary>
        internal TaskRecurrence(WbxmlNode node)
        {
            // Children are handled in document order; if the same tag appears twice, the later
            // child overwrites the earlier value.
            foreach (WbxmlNode child in node.Children)
            {
                // Tags not listed here fall through with no default case, so unknown children are
                // silently skipped and cannot be reproduced by ToNode.
                switch (child.Tag)
                {
                    // A child with null text sets the field back to null rather than to zero;
                    // non-numeric text makes the parse throw FormatException.
                    case 2320: RecurrenceType = child.Text != null ? byte.Parse(child.Text) : null; break;
                    case 2321: Start = child.Text; break;
                    case 2322: Until = child.Text; break;
                    case 2323: Occurrences = child.Text != null ? uint.Parse(child.Text) : null; break;
                    case 2324: Interval = child.Text != null ? uint.Parse(child.Text) : null; break;
                    // DayOfWeek uses tag 2326 and DayOfMonth uses 2325; the case order here does
                    // not matter, but ToNode uses the same order, so DayOfWeek is written before
                    // DayOfMonth.
                    case 2326: DayOfWeek = child.Text != null ? byte.Parse(child.Text) : null; break;
                    case 2325: DayOfMonth = child.Text != null ? byte.Parse(child.Text) : null; break;
                    case 2327: WeekOfMonth = child.Text != null ? byte.Parse(child.Text) : null; break;
                    case 2328: MonthOfYear = child.Text != null ? byte.Parse(child.Text) : null; break;
                    case 2329: Regenerate = child.Text != null ? byte.Parse(child.Text) : null; break;
                    case 2330: DeadOccur = child.Text != null ? byte.Parse(child.Text) : null; break;
                    case 2340: CalendarType = child.Text != null ? byte.Parse(child.Text) : null; break;
                    case 2341: IsLeapMonth = child.Text != null ? byte.Parse(child.Text) : null; break;
                    case 2342: FirstDayOfWeek = child.Text != null ? byte.Parse(child.Text) : null; break;
                }
            }
        }

        /// <summary>
        /// Leaves every field null; calling ToNode on such an instance yields a 2319 node with no
        /// children.
        /// </summary>
        public TaskRecurrence()
        {
        }

        /// <summary>
        /// Builds a new node with one child per non-null field, in a fixed order that is not
        /// strictly numeric: 2320 through 2324, then 2326, 2325, 2327 to 2330, and 2340 to 2342.
        /// </summary>
        public WbxmlNode ToNode()
        {
            var node = new WbxmlNode(2319);
            if (RecurrenceType != null)
            {
                var child = new WbxmlNode(2320);
                // Invariant culture keeps the digits culture-neutral, so RecurrenceType 1 always
                // becomes the text "1" and parses back to 1 in the constructor.
                child.Text = RecurrenceType.Value.ToString(CultureInfo.InvariantCulture);
                node.Add(child);
            }

            // Only a null check is made, so any non-null Start text is written unchanged.
            if (Start != null)
            {
                var child = new WbxmlNode(2321);
                child.Text = Start;
                node.Add(child);
            }

            if (Until != null)
            {
                var child = new WbxmlNode(2322);
                child.Text = Until;
                node.Add(child);
            }

            if (Occurrences != null)
            {
                var child = new WbxmlNode(2323);
                child.Text = Occurrences.Value.ToString(CultureInfo.InvariantCulture);
                node.Add(child);
            }

            if (Interval != null)
            {
                var child = new WbxmlNode(2324);
                child.Text = Interval.Value.ToString(CultureInfo.InvariantCulture);
                node.Add(child);
            }

            // Written before DayOfMonth even though its tag number is higher, matching the order
            // of the constructor's switch.
            if (DayOfWeek != null)
            {
                var child = new WbxmlNode(2326);
                child.Text = DayOfWeek.Value.ToString(CultureInfo.InvariantCulture);
                node.Add(child);
            }

            if (DayOfMonth != null)
            {
                var child = new WbxmlNode(2325);
                child.Text = DayOfMonth.Value.ToString(CultureInfo.InvariantCulture);
                node.Add(child);
            }

            if (WeekOfMonth != null)
            {
                var child = new WbxmlNode(2327);
                child.Text = WeekOfMonth.Value.ToString(CultureInfo.InvariantCulture);
                node.Add(child);
            }

            if (MonthOfYear != null)
            {
                var child = new WbxmlNode(2328);
                child.Text = MonthOfYear.Value.ToString(CultureInfo.InvariantCulture);
                node.Add(child);
            }

            if (Regenerate != null)
            {
                var child = new WbxmlNode(2329);
                child.Text = Regenerate.Value.ToString(CultureInfo.InvariantCulture);
                node.Add(child);
            }

            if (DeadOccur != null)
            {
                var child = new WbxmlNode(2330);
                child.Text = DeadOccur.Value.ToString(CultureInfo.InvariantCulture);
                node.Add(child);
            }

            if (CalendarType != null)
            {
                var child = new WbxmlNode(2340);
                child.Text = CalendarType.Value.ToString(CultureInfo.InvariantCulture);
                node.Add(child);
            }

            if (IsLeapMonth != null)
            {
                var child = new WbxmlNode(2341);
                child.Text = IsLeapMonth.Value.ToString(CultureInfo.InvariantCulture);
                node.Add(child);
            }

            if (FirstDayOfWeek != null)
            {
                var child = new WbxmlNode(2342);
                child.Text = FirstDayOfWeek.Value.ToString(CultureInfo.InvariantCulture);
                node.Add(child);
            }

            // The returned node is newly built on each call, so changing it does not affect this
            // record.
            return node;
        }

        /// <summary>
        /// Orders two records lexicographically by field: RecurrenceType, Start, Until,
        /// Occurrences, Interval, DayOfWeek, DayOfMonth, WeekOfMonth, MonthOfYear, Regenerate,
        /// DeadOccur, CalendarType, IsLeapMonth and FirstDayOfWeek. The first field that differs
        /// decides the result, and only -1, 0 or 1 is returned. The other record must not be null,
        /// because its fields are read with no null check. For example, two records with
        /// RecurrenceType 1 where only the first has Interval 3 tie on the first four fields and
        /// return 1 at Interval.
        /// </summary>
        public int CompareTo(TaskRecurrence other)
        {
            // RecurrenceType (byte)
            if (this.RecurrenceType == null && other.RecurrenceType != null) return -1; // null < non-null
            if (this.RecurrenceType != null && other.RecurrenceType == null) return 1; // non-null > null
            // Reached only when both values are set or both are null; when both are null this
            // block is skipped and the next field decides.
            if (this.RecurrenceType != null && other.RecurrenceType != null)
            {
                // The byte values are widened to int? so that the relational operators compare
                // their numbers; with 2 and 5 the result is -1.
                int? left = this.RecurrenceType, right = other.RecurrenceType;
                if (left < right) return -1;
                left = this.RecurrenceType; right = other.RecurrenceType;
                if (left > right) return 1;
            }

            // Start (string)
            if (this.Start == null && other.Start != null) return -1; // null < non-null
            if (this.Start != null && other.Start == null) return 1; // non-null > null
            if (this.Start != null && other.Start != null)
            {
                // Ordinal comparison uses character codes, not dates or numbers, so "10" sorts
                // before "9" because '1' comes before '9', and "B" sorts before "a".
                var compareNum = string.Compare(this.Start, other.Start, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
                if (compareNum < 0) return -1;
                if (compareNum > 0) return 1;
            }

            // Until (string)
            if (this.Until == null && other.Until != null) return -1; // null < non-null
            if (this.Until != null && other.Until == null) return 1; // non-null > null
            if (this.Until != null && other.Until != null)
            {
                var compareNum = string.Compare(this.Until, other.Until, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
                if (compareNum < 0) return -1;
                if (compareNum > 0) return 1;
            }

            // Occurrences (uint)
            if (this.Occurrences == null && other.Occurrences != null) return -1; // null < non-null
            if (this.Occurrences != null && other.Occurrences == null) return 1; // non-null > null
            if (this.Occurrences != null && other.Occurrences != null)
            {
                // Compared as uint?, so the full unsigned range orders correctly; 4 against 10
                // returns -1.
                uint? left = this.Occurrences, right = other.Occurrences;
                if (left < right) return -1;
                left = this.Occurrences; right = other.Occurrences;
                if (left > right) return 1;
            }

            // Interval (uint)
            if (this.Interval == null && other.Interval != null) return -1; // null < non-null
            if (this.Interval != null && other.Interval == null) return 1; // non-null > null
            if (this.Interval != null && other.Interval != null)
            {
                uint? left = this.Interval, right = other.Interval;
                if (left < right) return -1;
                left = this.Interval; right = other.Interval;
                if (left > right) return 1;
            }

            // DayOfWeek (byte)
            if (this.DayOfWeek == null && other.DayOfWeek != null) return -1; // null < non-null
            if (this.DayOfWeek != null && other.DayOfWeek == null) return 1; // non-null > null
            if (this.DayOfWeek != null && other.DayOfWeek != null)
            {
                // DayOfWeek is compared before DayOfMonth, matching the order in which ToNode
                // writes them.
                int? left = this.DayOfWeek, right = other.DayOfWeek;
                if (left < right) return -1;
                left = this.DayOfWeek; right = other.DayOfWeek;
                if (left > right) return 1;
            }

            // DayOfMonth (byte)
            if (this.DayOfMonth == null && other.DayOfMonth != null) return -1; // null < non-null
            if (this.DayOfMonth != null && other.DayOfMonth == null) return 1; // non-null > null
            if (this.DayOfMonth != null && other.DayOfMonth != null)
            {
                int? left = this.DayOfMonth, right = other.DayOfMonth;
                if (left < right) return -1;
                left = this.DayOfMonth; right = other.DayOfMonth;
                if (left > right) return 1;
            }

            // WeekOfMonth (byte)
            if (this.WeekOfMonth == null && other.WeekOfMonth != null) return -1; // null < non-null
            if (this.WeekOfMonth != null && other.WeekOfMonth == null) return 1; // non-null > null
            if (this.WeekOfMonth != null && other.WeekOfMonth != null)
            {
                int? left = this.WeekOfMonth, right = other.WeekOfMonth;
                if (left < right) return -1;
                left = this.WeekOfMonth; right = other.WeekOfMonth;
                if (left > right) return 1;
            }

            // MonthOfYear (byte)
            if (this.MonthOfYear == null && other.MonthOfYear != null) return -1; // null < non-null
            if (this.MonthOfYear != null && other.MonthOfYear == null) return 1; // non-null > null
            if (this.MonthOfYear != null && other.MonthOfYear != null)
            {
                int? left = this.MonthOfYear, right = other.MonthOfYear;
                if (left < right) return -1;
                left = this.MonthOfYear; right = other.MonthOfYear;
                if (left > right) return 1;
            }

            // Regenerate (byte)
            if (this.Regenerate == null && other.Regenerate != null) return -1; // null < non-null
            if (this.Regenerate != null && other.Regenerate == null) return 1; // non-null > null
            if (this.Regenerate != null && other.Regenerate != null)
            {
                int? left = this.Regenerate, right = other.Regenerate;
                if (left < right) return -1;
                left = this.Regenerate; right = other.Regenerate;
                if (left > right) return 1;
            }

            // DeadOccur (byte)
            if (this.DeadOccur == null && other.DeadOccur != null) return -1; // null < non-null
            if (this.DeadOccur != null && other.DeadOccur == null) return 1; // non-null > null
            if (this.DeadOccur != null && other.DeadOccur != null)
            {
                int? left = this.DeadOccur, right = other.DeadOccur;
                if (left < right) return -1;
                left = this.DeadOccur; right = other.DeadOccur;
                if (left > right) return 1;
            }

            // CalendarType (byte)
            if (this.CalendarType == null && other.CalendarType != null) return -1; // null < non-null
            if (this.CalendarType != null && other.CalendarType == null) return 1; // non-null > null
            if (this.CalendarType != null && other.CalendarType != null)
            {
                int? left = this.CalendarType, right = other.CalendarType;
                if (left < right) return -1;
                left = this.CalendarType; right = other.CalendarType;
                if (left > right) return 1;
            }

            // IsLeapMonth (byte)
            if (this.IsLeapMonth == null && other.IsLeapMonth != null) return -1; // null < non-null
            if (this.IsLeapMonth != null && other.IsLeapMonth == null) return 1; // non-null > null
            if (this.IsLeapMonth != null && other.IsLeapMonth != null)
            {
                int? left = this.IsLeapMonth, right = other.IsLeapMonth;
                if (left < right) return -1;
                left = this.IsLeapMonth; right = other.IsLeapMonth;
                if (left > right) return 1;
            }

            // FirstDayOfWeek (byte)
            if (this.FirstDayOfWeek == null && other.FirstDayOfWeek != null) return -1; // null < non-null
            if (this.FirstDayOfWeek != null && other.FirstDayOfWeek == null) return 1; // non-null > null
            if (this.FirstDayOfWeek != null && other.FirstDayOfWeek != null)
            {
                int? left = this.FirstDayOfWeek, right = other.FirstDayOfWeek;
                if (left < right) return -1;
                left = this.FirstDayOfWeek; right = other.FirstDayOfWeek;
                if (left > right) return 1;
            }

            // Reached only when every field is null in both records or equal in both, so such
            // records count as equal in sorting even if they are different instances.
            return 0;
        }
    }
}
