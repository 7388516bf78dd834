using System;
using System.IO;
using System.Runtime.InteropServices;
using Aldetor.DirectSync;
using Xunit;

public class DirectSyncTests : IDisposable
{
    readonly string root = Directory.CreateTempSubdirectory().FullName;
    /// <summary>
    /// Picks a zone whose offset differs from the machine's on that date, so the local time and the
    /// time in the item's own zone always differ and the "BUT ... in" form is printed.
    /// </summary>
    readonly string zone = TimeZoneInfo.Local.GetUtcOffset(new DateTime(2026, 3, 2)) == TimeSpan.FromHours(9) ? "America/New_York" : "Asia/Tokyo";

    public DirectSyncTests()
    {
        // A wrapper store that unwraps to the store that holds the calendar.
        Directory.CreateDirectory(Path.Combine(root, "Test", "AA01"));
        File.WriteAllText(Path.Combine(root, "Test", "AA01", "unwraps-to"), "BB02");
        string calendar = Directory.CreateDirectory(Path.Combine(root, "Test", "BB02", "CC03")).FullName;
        // An all-day item with no zones is printed with its dates unconverted and "NO TZ".
        File.WriteAllText(Path.Combine(calendar, "a.item"), "Class=IPM.Appointment\nSubject=Holiday\nAllDayEvent=true\nStart=2026-03-01\nEnd=2026-03-02\n");
        // Not an appointment, so it must not appear in the output.
        File.WriteAllText(Path.Combine(calendar, "b.item"), "Class=IPM.Note\nSubject=Not an event\n");
        File.WriteAllText(Path.Combine(calendar, "c.item"), $"Class=IPM.Appointment\nSubject=Call\nStart=2026-03-02 09:30\nEnd=2026-03-02 10:00\nStartTimeZone={zone}\nEndTimeZone={zone}\n");
        // The program finds the profiles through this variable. It is process-wide, which is why
        // the tests cannot run in parallel.
        Environment.SetEnvironmentVariable("REDEMPTION_PROFILES", root);
    }

    public void Dispose() => Directory.Delete(root, true);

    static string[] Run(params string[] args)
    {
        var output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        // The finally restores the console even when Main throws, as it does in the COMException
        // tests.
        try { Assert.Equal(0, Program.Main(args)); }
        finally { Console.SetOut(console); }
        // Blank lines are dropped, so only the listed items are compared.
        return output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
    }

    [Fact]
    public void ListsTheAppointmentsOfTheFolderWithAndWithoutTheUnwrap()
    {
        string[] lines = Run("Test", "AA01", "CC03");

        // The expected local times are worked out from the zone rather than written in, so the
        // test passes on any machine's zone.
        DateTime local = TimeZoneInfo.ConvertTime(new DateTime(2026, 3, 2, 9, 30, 0), TimeZoneInfo.FindSystemTimeZoneById(zone), TimeZoneInfo.Local);
        Assert.Equal(new[]
        {
            "ALL DAY 'Holiday'           : start: 2026-03-01; end: 2026-03-02; [[TZ='NO TZ']]",
            "        'Call'              : start: " + local.ToString("yyyy-MM-dd HH:mm") + " BUT 2026-03-02 09:30 in " + zone
                + "; end: " + local.AddMinutes(30).ToString("yyyy-MM-dd HH:mm") + " BUT 2026-03-02 10:00 in " + zone + "; [[TZ='" + zone + "']]",
        }, lines);
        // Opening the inner store directly with --skip-unwrap must give exactly the same lines.
        Assert.Equal(lines, Run("Test", "BB02", "CC03", "--skip-unwrap"));
    }

    [Fact]
    public void AWrongStoreOrFolderIdThrows()
    {
        Assert.Throws<COMException>(() => Run("Test", "ZZ99", "CC03"));
        Assert.Throws<COMException>(() => Run("Test", "AA01", "ZZ99"));
        // Without the unwrap, the wrapper store doesn't hold the folder.
        Assert.Throws<COMException>(() => Run("Test", "AA01", "CC03", "--skip-unwrap"));
    }
}
