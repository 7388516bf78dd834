using System.IO;
using TalveLor;
using Xunit;

public class MigrationCheckTests
{
    [Fact]
    public void AnOldProfileWithItsDatabaseCanBeMigrated()
    {
        string profile = Directory.CreateTempSubdirectory().FullName;
        // An empty database file is enough, since its contents are not looked at here.
        File.WriteAllBytes(Path.Combine(profile, "TalveLor.db"), new byte[0]);

        MigrationCheckResult result = MigrationChecker.GetInstance().Check(profile);

        Assert.True(result.IsAvailable);
        Assert.Equal(profile, result.Identifier);
        Directory.Delete(profile, true);
    }

    [Fact]
    public void AMissingOrEmptyOldProfileCannot()
    {
        string empty = Directory.CreateTempSubdirectory().FullName;
        // A missing directory, an empty one and a null path must all give no migration and a null
        // identifier.
        foreach (string profile in new[] { Path.Combine(empty, "missing"), empty, null })
        {
            MigrationCheckResult result = MigrationChecker.GetInstance().Check(profile);
            Assert.False(result.IsAvailable);
            Assert.Null(result.Identifier);
        }
        Directory.Delete(empty);
    }
}
