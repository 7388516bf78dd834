using System;
using System.Collections.Generic;
using System.Reflection;
using A;
using Libs.Common.Model.DirModel.Managed;
using TalveLor.Utility.Messages;
using Xunit;
using static Tree;

public class RecordTests
{
    /// <summary>
    /// Sets every string field to its own name and every number to a value of its own, and
    /// every flag to true.
    /// </summary>
    static TRecord Fill<TRecord>(TRecord record)
    {
        // n counts every field, including the ones skipped, so each number field gets a different
        // value. uint fields start at 1001.
        int n = 0;
        // Non-public fields are filled too. Lists and nested records are left null and set by hand
        // by the callers.
        foreach (FieldInfo field in typeof(TRecord).GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public))
        {
            n++;
            if (field.FieldType == typeof(string)) field.SetValue(record, field.Name);
            else if (field.FieldType == typeof(byte?)) field.SetValue(record, (byte?)n);
            else if (field.FieldType == typeof(uint?)) field.SetValue(record, (uint?)(1000 + n));
            else if (field.FieldType == typeof(bool?)) field.SetValue(record, (bool?)true);
        }
        return record;
    }

    static SrsItem Exception(string subject)
    {
        SrsItem item = Fill(new SrsItem());
        item.Subject = subject;
        item.Attendees = new TaggedItemList { Items = new List<CalendarAttendee> { Fill(new CalendarAttendee()) } };
        item.Body = Fill(new MessageBody());
        item.Categories = new CalendarCategories { Items = new List<string> { "Work" } };
        item.LocationDetails = Fill(new SrsItemDetails());
        return item;
    }

    [Fact]
    public void TheCalendarItemRoundTrips()
    {
        CalendarData data = Fill(new CalendarData());
        // The true and false texts of the body are hidden, so that flag is left out.
        data.Body = Fill(new BodyData());
        data.Body.Truncated = null;
        data.Attendees = new TaggedItemList { Items = new List<CalendarAttendee> { Fill(new CalendarAttendee()), new CalendarAttendee { Email = "b@x", Status = 3 } } };
        data.Categories = new CalendarCategories { Items = new List<string> { "Work", "Travel" } };
        data.Recurrence = Fill(new CalendarRecurrence());
        data.Exceptions = new EntryCollection { Entries = new List<SrsItem> { Exception("Moved"), Exception("Cancelled") } };
        data.LocationDetails = Fill(new SrsItemDetails());

        var read = new CalendarData(data.ToNode());

        // A comparison result of 0 and equal dumps together show that reading the node back loses
        // nothing.
        Assert.Equal(0, read.CompareWith(data));
        Assert.Equal(Dump(data.ToNode()), Dump(read.ToNode()));
        // Sorted lists compare without their order, so these index checks are what show that list
        // order survives the round trip.
        Assert.Equal(("Uid", "b@x", "Travel", "Cancelled"), (read.Uid, read.Attendees.Items[1].Email, read.Categories.Items[1], read.Exceptions.Entries[1].Subject));
    }

    [Fact]
    public void TheContactRoundTrips()
    {
        ContactApplicationData contact = Fill(new ContactApplicationData());
        contact.Categories = new ContactCategories { Categories = new List<string> { "Family", "Friends" } };
        contact.Children = new ContactChildren { Children = new List<string> { "Ann" } };
        contact.Body = Fill(new MessageBody());

        var read = new ContactApplicationData(contact.ToNode());

        Assert.Equal(0, read.CompareWith(contact));
        Assert.Equal(Dump(contact.ToNode()), Dump(read.ToNode()));
        Assert.Equal(("MMS", "Friends", true), (read.MMS, read.Categories.Categories[1], read.Body.Truncated.Value));
    }

    [Fact]
    public void TheTaskRoundTrips()
    {
        Folder task = Fill(new Folder());
        // The true and false texts of the identity are hidden, so that flag is left out.
        task.Identity = Fill(new Identity());
        task.Identity.IsEnabled = null;
        task.Settings = new Settings { Paths = new List<string> { "/b", "/a" } };
        task.Options = Fill(new TaskRecurrence());

        var read = new Folder(task.ToNode());

        Assert.Equal(0, read.CompareWith(task));
        Assert.Equal(Dump(task.ToNode()), Dump(read.ToNode()));
        Assert.Equal(("OfficialPath", "ComponentID", "/a", "Until"), (read.OfficialPath, read.Identity.ComponentID, read.Settings.Paths[1], read.Options.Until));
    }

    [Fact]
    public void TheEntryCollectionRoundTrips()
    {
        // The second entry sets a single field, to check that a mostly unset record also
        // round-trips.
        var entries = new EntryCollection { Entries = new List<SrsItem> { Exception("Moved"), new SrsItem { field4397 = "2026-03-02" } } };

        // Entry collections go through ToMessage and CompareTo rather than ToNode and CompareWith.
        var read = new EntryCollection(entries.ToMessage());

        Assert.Equal(0, read.CompareTo(entries));
        Assert.Equal(Dump(entries.ToMessage()), Dump(read.ToMessage()));
        Assert.Equal("2026-03-02", read.Entries[1].field4397);
    }

    [Fact]
    public void NullSortsBeforeAnyValue()
    {
        // An empty string is a value and sorts after null.
        Assert.Equal(-1, new CalendarData().CompareTo(new CalendarData { Uid = "" }));
        Assert.Equal(1, new CalendarData { Reminder = 0 }.CompareTo(new CalendarData()));
        Assert.Equal(-1, new CalendarAttendee().CompareTo(new CalendarAttendee { Email = "" }));
        // A null list sorts before an empty one.
        Assert.Equal(-1, new CalendarCategories().CompareTo(new CalendarCategories { Items = new List<string>() }));
        Assert.Equal(-1, new ContactApplicationData { FirstName = "Ann" }.CompareTo(new ContactApplicationData { Anniversary = "", FirstName = "Ann" }));
        // An empty nested record sorts after a missing one.
        Assert.Equal(1, new Folder { Identity = new Identity() }.CompareTo(new Folder()));
        // The first field that differs decides.
        Assert.Equal(1, new CalendarData { Uid = "b", Subject = "a" }.CompareTo(new CalendarData { Uid = "a", Subject = "z" }));
    }

    [Fact]
    public void SortedListsCompareWithoutTheirOrder()
    {
        Assert.Equal(0, new CalendarCategories { Items = new List<string> { "b", "a" } }.CompareTo(new CalendarCategories { Items = new List<string> { "a", "b" } }));
        Assert.Equal(0, new ContactCategories { Categories = new List<string> { "b", "a" } }.CompareTo(new ContactCategories { Categories = new List<string> { "a", "b" } }));
        Assert.Equal(0, new Settings { Paths = new List<string> { "/b", "/a" } }.CompareTo(new Settings { Paths = new List<string> { "/a", "/b" } }));
        var attendees = new TaggedItemList { Items = new List<CalendarAttendee> { new CalendarAttendee { Email = "b" }, new CalendarAttendee { Email = "a" } } };
        Assert.Equal(0, attendees.CompareTo(new TaggedItemList { Items = new List<CalendarAttendee> { new CalendarAttendee { Email = "a" }, new CalendarAttendee { Email = "b" } } }));
        var entries = new EntryCollection { Entries = new List<SrsItem> { new SrsItem { Subject = "b" }, new SrsItem { Subject = "a" } } };
        Assert.Equal(0, entries.CompareTo(new EntryCollection { Entries = new List<SrsItem> { new SrsItem { Subject = "a" }, new SrsItem { Subject = "b" } } }));

        // The count decides before the names, and duplicates count.
        Assert.Equal(-1, new ContactChildren { Children = new List<string> { "z" } }.CompareTo(new ContactChildren { Children = new List<string> { "a", "a" } }));
        // With equal counts, the sorted items are compared in turn: "b" is after "a", so the
        // result is 1.
        Assert.Equal(1, new CalendarCategories { Items = new List<string> { "a", "b" } }.CompareTo(new CalendarCategories { Items = new List<string> { "a", "a" } }));
    }

    [Fact]
    public void TheStampsTakePartInTheComparison()
    {
        // Records that differ only in their stamp do not compare equal.
        Assert.Equal(-1, new CalendarData { Uid = "u", DtStamp = "1" }.CompareTo(new CalendarData { Uid = "u", DtStamp = "2" }));
        Assert.Equal(1, new SrsItem { DtStamp = "2" }.CompareTo(new SrsItem { DtStamp = "1" }));
    }

    [Fact]
    public void ABadNumberInARecordFails()
    {
        Assert.Throws<OverflowException>(() => new CalendarData(N(29, N(1030, "256"))));
        Assert.Throws<FormatException>(() => new ContactApplicationData(N(29, N(4362, N(4365, "yes")))));
        Assert.Throws<OverflowException>(() => new Folder(N(29, N(2319, N(2323, "-1")))));
        // CompareWith throws when given a record of another type instead of returning an order.
        Assert.Throws<InvalidCastException>(() => new CalendarData().CompareWith(new ContactApplicationData()));
    }
}
