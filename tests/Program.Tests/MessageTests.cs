using System;
using System.Collections.Generic;
using A;
using TalveLor;
using TalveLor.SystemInformation;
using Xunit;
using static Tree;

public class MessageTests
{
    /// <summary>
    /// The true and false texts come from the string table, so the expected dumps follow whatever
    /// the table holds.
    /// </summary>
    static readonly string True = StringTable.Get(42), False = StringTable.Get(39);

    [Fact]
    public void FolderSync()
    {
        // Only the sync key child is read here. The other child has no effect on it.
        Assert.Equal("5", new FolderSyncRequest(N(1814, N(1799, "x"), N(1810, "5"))).SyncKey);

        var response = new FolderSyncResponse
        {
            Status = 1, SyncKey = "6",
            Changes = new FolderSyncChanges
            {
                Count = 3,
                Adds = new List<FolderSyncAdd> { new FolderSyncAdd { ServerId = "2", ParentId = "0", DisplayName = "Inbox", Type = 2 } },
                Deletes = new List<FolderSyncDelete> { new FolderSyncDelete { ServerId = "3" } },
                Updates = new List<FolderSyncUpdate> { new FolderSyncUpdate { ServerId = "4", DisplayName = "Old" } },
            },
        };
        // The expected dump fixes the order of the output as well as its values. Each node is
        // written as its tag, then "=text" if it has a value, then its children in parentheses.
        Assert.Equal("1814(1804=1,1810=6,1806(1815=3,1807(1800=2,1801=0,1799=Inbox,1802=2),1808(1800=3),1809(1800=4,1799=Old)))", Dump(response.ToNode()));
    }

    [Fact]
    public void Sync()
    {
        var request = new SyncRequest(N(5,
            N(28, N(15, N(11, "0"), N(18, "7"), N(32), N(30), N(19, "0"), N(21, "100"),
                N(23, N(24, "3"), N(16, "Email"), N(4357, N(4358, "2"), N(4359, "500"), N(4360)), N(4377, N(4358, "1"), N(4376, "255"))),
                N(22, N(7, N(12, "c1"), N(29, N(1062, "Hi")), N(5655, "1")), N(8, N(13, "s2")), N(9, N(13, "s3")), N(10, N(13, "s4"))))),
            N(38), N(36, "5"), N(41, "60"), N(21, "50")));

        // Tag 21 is read per level: 50 at the top is the request's window and 100 inside the
        // collection is the collection's.
        Assert.Equal((5u, 60u, 50u), (request.Wait.Value, request.HeartbeatInterval.Value, request.WindowSize.Value));
        Assert.NotNull(request.Partial);
        SyncCollectionRequest collection = Assert.Single(request.Collections.Items);
        Assert.Equal(("0", "7", true, false, 100u), (collection.SyncKey, collection.CollectionId, collection.DeletesAsMoves.Value, collection.GetChanges.Value, collection.WindowSize.Value));
        Assert.NotNull(collection.Supported);
        SyncOptions options = Assert.Single(collection.Options);
        Assert.Equal(((byte)3, "Email"), (options.FilterType.Value, options.ClassName));
        BodyPreference preference = Assert.Single(options.BodyPreferences);
        Assert.Equal((2u, 500u, true), (preference.Type.Value, preference.TruncationSize.Value, preference.AllOrNone.Value));
        Assert.Equal((1u, (byte)255), (options.BodyPartPreference.Type.Value, options.BodyPartPreference.Preview.Value));
        // Application data is kept as a raw node and is not parsed.
        Assert.Equal(("c1", "1", "1062=Hi"), (collection.Commands.Adds[0].ClientId, collection.Commands.Adds[0].Send, Dump(collection.Commands.Adds[0].ApplicationData.Children[0])));
        Assert.Equal(("s2", "s3", "s4"), (collection.Commands.Changes[0].ServerId, collection.Commands.Deletes[0].ServerId, collection.Commands.Fetches[0].ServerId));

        var response = new SyncResponse
        {
            status = 1, limit = 100,
            collections = new SyncCollectionsResponse
            {
                collections = new List<SyncCollectionResponse>
                {
                    new SyncCollectionResponse
                    {
                        syncKey = "1", collectionId = "7", status = 1, moreAvailable = new SyncMoreAvailable(),
                        commands = new A.SyncCommands
                        {
                            Adds = new List<SyncAddItem> { new SyncAddItem { ServerId = "7:1", ApplicationData = N(29, N(1062, "Hi")) } },
                            Deletes = new List<SyncDeleteItem> { new SyncDeleteItem { ServerId = "7:2" } },
                            Changes = new List<SyncChangeItem> { new SyncChangeItem { ServerId = "7:3", InstanceId = "i" } },
                            SoftDeletes = new List<SyncSoftDeleteItem> { new SyncSoftDeleteItem { ServerId = "7:4" } },
                        },
                        responses = new A.SyncResponses
                        {
                            Adds = new List<SyncAddItem> { new SyncAddItem { ClientId = "c1", ServerId = "7:5", Status = 1 } },
                            Fetches = new List<SyncFetchItem> { new SyncFetchItem { ServerId = "7:6", Status = 8 } },
                            Changes = new List<SyncChangeItem> { new SyncChangeItem { ServerId = "7:7", Class = "Email", Status = 7 } },
                            Deletes = new List<SyncDeleteItem> { new SyncDeleteItem { ServerId = "7:8", Class = "Email" } },
                        },
                    },
                },
            },
        };
        // A marker object with no value, such as SyncMoreAvailable, is written as a bare tag with
        // no "=". Members left unset, such as the status of the response delete, are not written
        // at all.
        Assert.Equal("5(14=1,37=100,28(15(11=1,18=7,14=1,20,22(7(13=7:1,29(1062=Hi)),9(13=7:2),8(13=7:3,4397=i),33(13=7:4)),"
            + "6(7(12=c1,13=7:5,14=1),10(13=7:6,14=8),8(13=7:7,16=Email,14=7),9(13=7:8,16=Email)))))", Dump(response.XSerialize()));
    }

    [Fact]
    public void GetItemEstimate()
    {
        var request = new GetItemEstimateRequest(N(1541, N(1543, N(1544, N(11, "3"), N(1546, "7"), N(39, "0"), N(23, N(16, "Email"), N(24, "3"), N(40, "9")), N(24, "2")))));
        GetItemEstimateCollectionRequest collection = Assert.Single(request.Collections.Items);
        // FilterType is also read per level: 2 on the collection and 3 inside its options.
        Assert.Equal(("3", "7", false, 2u), (collection.SyncKey, collection.CollectionId, collection.ConversationMode.Value, collection.FilterType.Value));
        Assert.Equal(("Email", 3u, 9u), (collection.Options.Class, collection.Options.FilterType.Value, collection.Options.MaxItems.Value));

        var response = new GetItemEstimateResponse { Responses = new List<GetItemEstimateResult> { new GetItemEstimateResult { Status = 1, Collection = new GetItemEstimateCollection { CollectionId = "7", Estimate = 12 } } } };
        Assert.Equal("1541(1549(1550=1,1544(1546=7,1548=12)))", Dump(response.ToNode()));
    }

    [Fact]
    public void Provision()
    {
        var request = new Provision(N(3589,
            N(4630, N(4616, N(4631, "Phone"), N(4636, "555"), N(4641, "1"))),
            N(3590, N(3591, N(3592, "MS-EAS-Provisioning-WBXML"), N(3593, "42"), N(3595, "1")))));
        Assert.Equal(("Phone", "555", "1"), (request.DeviceInformation.Set.Model, request.DeviceInformation.Set.PhoneNumber, request.DeviceInformation.Set.EnableOutboundSms));
        Policy policy = Assert.Single(request.Policies.Items);
        // Status is a byte, so a value over 255 overflows.
        Assert.Equal(("MS-EAS-Provisioning-WBXML", "42", (byte)1), (policy.PolicyType, policy.PolicyKey, policy.Status.Value));

        var response = new ProvisionResponse
        {
            DeviceInformation = new ProvisionDeviceInformation { Status = 1, RemoteWipe = new ProvisionRemoteWipe() },
            Status = 1,
            Policies = new ProvisionPolicies
            {
                Policies = new List<ProvisionPolicy>
                {
                    new ProvisionPolicy
                    {
                        PolicyType = "T", Status = 1, PolicyKey = "42",
                        Data = new ProvisionData
                        {
                            ProvisionDocument = new EasProvisionDoc
                            {
                                DevicePasswordEnabled = true, RequireStorageCardEncryption = false, PasswordRecoveryEnabled = true, MinDevicePasswordLength = 4,
                                AllowBluetooth = 2, MaxEmailBodyTruncationSize = "", ApprovedApplicationList = new ApprovedApplicationList { Hashes = new List<string> { "h2", "h1" } },
                                UnapprovedInRomApplicationList = new UnapprovedInRomApplicationList(),
                            },
                        },
                    },
                },
            },
        };
        // The output order here differs from the initializer order, so the serializer fixes it. An
        // empty string is still written ("3627="), an empty list object becomes a bare tag, and
        // the hashes keep their given order.
        Assert.Equal($"3589(4630(4614=1,3596),3595=1,3590(3591(3592=T,3595=1,3593=42,3594(3597(3598={True},3601={True},3600={False},3604=4,3620=2,3627=,3639,3641(3642=h2,3642=h1))))))",
            Dump(response.ToNode()));
    }

    [Fact]
    public void Ping()
    {
        var request = new PingRequest(N(3329, N(3336, "480"), N(3337, N(3338, N(3339, "5"), N(3340, "Email")), N(3338, N(3339, "1")), N(3339, "x"))));
        Assert.Equal(480u, request.heartbeatInterval);
        // A folder without a class gets null. The loose 3339 child directly under 3337 is not a
        // folder and is ignored, so only two folders are read.
        Assert.Equal(new[] { ("5", "Email"), ("1", null) }, request.folders.folders.ConvertAll(f => (f.id, f.folderClass)));

        var response = new PingResponse { status = 2, folders = new PingFoldersResponse { folders = new List<string> { "5", "1" } }, maxFolders = 200 };
        Assert.Equal("3333(3335=2,3337(3338=5,3338=1),3341=200)", Dump(response.XSerialize()));
    }

    [Fact]
    public void Search()
    {
        var request = new SearchRequest(N(3845, N(3847, N(3848, "Mailbox"), N(3849, N(3855, "x")), N(3850, N(3851, "0-9")))));
        Assert.Equal(("Mailbox", "0-9"), (request.store.name, request.store.options.range));
        Assert.NotNull(request.store.query);

        var response = new SearchResponse { status = 1, response = new SearchResponseBody { store = new SearchStoreResponse { status = 1, result = new SearchResult(), range = "0-0", total = 1 } } };
        Assert.Equal("3845(3852=1,3853(3847(3852=1,3854,3851=0-0,3856=1)))", Dump(response.XSerialize()));
    }

    [Fact]
    public void Settings()
    {
        var request = new SettingsRequest(N(4613,
            N(4617, N(4615, N(4627, "HTML"))),
            N(4630, N(4616, N(4631, "Phone"), N(4634, "OS"), N(4641, "0"), N(4642, "Net"))),
            N(4637, N(4615))));
        Assert.Equal("HTML", request.oof.get.bodyType);
        Assert.NotNull(request.userInformation.get);
        Assert.Equal(("Phone", "OS", 0u, "Net"), (request.deviceInformation.set.model, request.deviceInformation.set.os, request.deviceInformation.set.enableOutboundSms.Value, request.deviceInformation.set.mobileOperator));

        var response = new SettingsResponse
        {
            status = 1,
            deviceInformation = new DeviceInformationResponse { status = 1 },
            userInformation = new UserInformationResponse
            {
                status = 1,
                get = new SettingsGetResponse
                {
                    emailAddresses = new EmailAddressesResponse { smtpAddress = "a@x", primarySmtpAddress = "p@x" },
                    accounts = new AccountsResponse { Instance = new AccountResponse { Domain = "1", Name = "Work", PortableOperatingSystem = false, Pos = new EmailAddressesResponse { primarySmtpAddress = "w@x" } } },
                },
            },
            oof = new OofResponse
            {
                status = 1,
                get = new SettingsGetResponse
                {
                    oofState = 1, startTime = "s", endTime = "e",
                    oofMessages = new List<OofMessageResponse>
                    {
                        new OofMessageResponse { Advanced = new AppliesToInternalResponse(), RelativePath = "1" },
                        new OofMessageResponse { Miscellaneous = new AppliesToExternalKnownResponse(), PosInformation = new AppliesToExternalUnknownResponse() },
                    },
                },
            },
        };
        // false is written with the string table's text, like true.
        Assert.Equal($"4613(4614=1,4630(4614=1),4637(4614=1,4615(4638(4639=a@x,4643=p@x),4644(4645(4646=1,4647=Work,4649={False},4638(4643=w@x))))),"
            + "4617(4614=1,4615(4618=1,4619=s,4620=e,4621(4622,4625=1),4621(4623,4624))))", Dump(response.XSerialize()));
    }

    [Fact]
    public void ResolveRecipients()
    {
        var request = new ResolveRecipientsRequest(N(2565, N(2576, "b@x"), N(2576, "a@x"), N(2576, "b@x"),
            N(2575, N(2577, "2"), N(2579, "5"), N(2580, "3"), N(2582, N(2583, "s"), N(2584, "e")), N(2586, N(2587, "100"), N(2589, "1")))));
        // Addresses keep their order, and duplicates are not removed.
        Assert.Equal(new[] { "b@x", "a@x", "b@x" }, request.to);
        Assert.Equal((2u, 5u, 3u), (request.options.certificateRetrieval.Value, request.options.maxCertificates.Value, request.options.maxAmbiguousRecipients.Value));
        Assert.Equal(("s", "e", 100u, 1u), (request.options.availability.startTime, request.options.availability.endTime, request.options.picture.maxSize.Value, request.options.picture.maxPictures.Value));

        var response = new ResolveRecipientsResponse
        {
            status = 1,
            responses = new List<RecipientResolution>
            {
                new RecipientResolution
                {
                    to = "b@x", status = 1, recipientCount = 1,
                    recipients = new List<ResolvedRecipient>
                    {
                        new ResolvedRecipient
                        {
                            type = 1, displayName = "B", emailAddress = "b@x",
                            availability = new RecipientAvailability { status = 1, mergedFreeBusy = "0012" },
                            certificates = new RecipientCertificates { status = 1, certificateCount = 2, recipientCount = 1, certificates = new List<string> { "c2", "c1" }, miniCertificate = "m" },
                            picture = new RecipientPicture { status = 173 },
                        },
                    },
                },
                new RecipientResolution { to = "a@x", status = 4 },
            },
        };
        // Certificates keep their given order. The second resolution has only an address and a
        // status, so nothing else is written for it.
        Assert.Equal("2565(2567=1,2566(2576=b@x,2567=1,2578=1,2569(2568=1,2570=B,2571=b@x,2582(2567=1,2585=0012),2572(2567=1,2581=2,2578=1,2573=c2,2573=c1,2574=m),2586(2567=173))),2566(2576=a@x,2567=4))",
            Dump(response.XSerialize()));
    }

    [Fact]
    public void MeetingResponse()
    {
        var request = new MeetingResponseRequest(N(2055, N(2057, N(2060, "1"), N(2054, "7"), N(2056, "7:1"), N(3864, "L"), N(2062, "I"), N(2061, "x"))));
        Assert.Equal((1u, "7", "7:1", "L", "I"), (request.request.userResponse.Value, request.request.collectionId, request.request.requestId, request.request.longId, request.request.instanceId));
    }

    [Fact]
    public void SendMail()
    {
        // This only checks that the request can be built from its node.
        Assert.NotNull(new SendMailRequest(N(5381, N(5386, "mime"))));
        Assert.Equal("5381(5394=1)", Dump(new SendMailResponse { status = 1 }.XSerialize()));
    }

    [Fact]
    public void UnsetValuesAreLeftOut()
    {
        // An object with nothing set is written as its bare tag, and its unset children are left
        // out entirely.
        Assert.Equal("1814", Dump(new FolderSyncResponse().ToNode()));
        Assert.Equal("5(28)", Dump(new SyncResponse { collections = new SyncCollectionsResponse() }.XSerialize()));
        Assert.Equal("15(20)", Dump(new SyncCollectionResponse { moreAvailable = new SyncMoreAvailable() }.XSerialize()));
        Assert.Equal("3597", Dump(new EasProvisionDoc().ToNode()));
        Assert.Equal("4615", Dump(new SettingsGetResponse().XSerialize()));
        Assert.Equal("2565", Dump(new ResolveRecipientsResponse().XSerialize()));

        // Absent elements leave their fields null, and lists stay null rather than empty.
        var collection = new SyncCollectionRequest(N(15, N(21)));
        // An element that is present but has no text also leaves the number null rather than
        // failing to parse.
        Assert.Null(collection.WindowSize);
        Assert.Null(collection.Options);
        Assert.Null(new PingFoldersRequest(N(3337)).folders);
        Assert.Null(new ResolveRecipientsRequest(N(2565)).to);
    }

    [Fact]
    public void ABadNumberInARequestFails()
    {
        // Numbers are parsed strictly. Text that is not a number throws FormatException, and a
        // value outside the type's range throws OverflowException. For example, 4294967296 is one
        // above the uint maximum, and 256 or 300 are above the byte maximum.
        Assert.Throws<FormatException>(() => new SyncRequest(N(5, N(36, "soon"))));
        Assert.Throws<OverflowException>(() => new SyncRequest(N(5, N(36, "4294967296"))));
        Assert.Throws<OverflowException>(() => new SyncCollectionRequest(N(15, N(23, N(24, "256")))));
        Assert.Throws<FormatException>(() => new SyncCollectionRequest(N(15, N(30, "yes"))));
        // An unsigned field rejects "-1" as an overflow, not as a format error.
        Assert.Throws<OverflowException>(() => new PingRequest(N(3329, N(3336, "-1"))));
        // Flags that hold numbers do not accept words like "on" or "yes".
        Assert.Throws<FormatException>(() => new SettingsRequest(N(4613, N(4630, N(4616, N(4641, "on"))))));
        Assert.Throws<OverflowException>(() => new Provision(N(3589, N(3590, N(3591, N(3595, "300"))))));
        Assert.Throws<FormatException>(() => new MeetingResponseRequest(N(2055, N(2057, N(2060, "accept")))));
        Assert.Throws<FormatException>(() => new ResolveRecipientsRequest(N(2565, N(2575, N(2586, N(2587, "big"))))));
    }
}
