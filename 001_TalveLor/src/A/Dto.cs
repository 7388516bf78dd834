/*
 * Converts between plain field-based objects and WbxmlNode trees in both directions.
 * EasProvisionDoc, with its two nested list classes, is filled in field by field and then turned
 * into a tree by ToNode, which emits one child element per field that is not null. Provision,
 * DeviceInformation, DeviceInformationSet, Policies and Policy work the other way: each
 * constructor walks a node's children and copies the ones whose tags it recognizes into fields.
 * None of the types share state, and the parsing classes do all their work in their constructors.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using TalveLor;

namespace A {
    /// <summary>
    /// Holds one optional setting per field, so a null field means "leave this setting out" rather
    /// than "send a default". ToNode is the only consumer of these fields shown here.
    /// </summary>
    internal sealed class EasProvisionDoc {
        /// <summary>
        /// Flag settings. Each is written as one of two fixed strings from AR.A, chosen by the bool
        /// value.
        /// </summary>
        internal bool? DevicePasswordEnabled, AlphanumericDevicePasswordRequired, PasswordRecoveryEnabled, RequireStorageCardEncryption, AttachmentsEnabled;
        internal byte? MinDevicePasswordLength;
        internal uint? MaxInactivityTimeDeviceLock;
        internal byte? MaxDevicePasswordFailedAttempts;
        internal uint? MaxAttachmentSize;
        internal bool? AllowSimpleDevicePassword;
        internal uint? DevicePasswordExpiration, DevicePasswordHistory;
        internal bool? AllowStorageCard, AllowCamera, RequireDeviceEncryption, AllowUnsignedApplications, AllowUnsignedInstallationPackages;
        internal byte? MinDevicePasswordComplexCharacters;
        internal bool? AllowWiFi, AllowTextMessaging, AllowPopImapEmail;
        /// <summary>
        /// Unlike the neighbouring Allow fields, this one is a byte, so ToNode writes it as a
        /// decimal number rather than as one of the two flag strings.
        /// </summary>
        internal byte? AllowBluetooth;
        internal bool? AllowIrDA, RequireManualSyncWhenRoaming, AllowDesktopSync;
        internal uint? MaxCalendarAgeFilter;
        internal bool? AllowHtmlEmail;
        internal uint? MaxEmailAgeFilter;
        /// <summary>
        /// Kept as strings and copied into the element text unchanged, so no number formatting is
        /// applied to them.
        /// </summary>
        internal string MaxEmailBodyTruncationSize, MaxEmailHtmlBodyTruncationSize;
        internal bool? RequireSignedSmimeMessages, RequireEncryptedSmimeMessages;
        internal uint? RequireSignedSmimeAlgorithm, RequireEncryptionSmimeAlgorithm, AllowSmimeEncryptionAlgorithmNegotiation;
        internal bool? AllowSmimeSoftCerts, AllowBrowser, AllowConsumerEmail, AllowRemoteDesktop, AllowInternetSharing;
        /// <summary>
        /// Nested lists, each rendered by its own ToNode and appended after every scalar setting.
        /// </summary>
        internal UnapprovedInRomApplicationList UnapprovedInRomApplicationList;
        internal ApprovedApplicationList ApprovedApplicationList;


        /// <summary>
        /// Sets nothing, so every field starts out null. Calling ToNode on a fresh instance yields
        /// only the empty root container.
        /// </summary>
        public EasProvisionDoc() {
        }

        /// <summary>
        /// Builds a new tree on every call and leaves the fields untouched. Children are appended
        /// in the order of the if-blocks below, not in ascending tag order; for example, tag 3601
        /// is emitted before 3600. Moving a block therefore changes the output order.
        /// </summary>
        public WbxmlNode ToNode() {
            // Root container. It is returned even when no field is set.
            var doc = new WbxmlNode(3597);
            if (DevicePasswordEnabled != null) {
                WbxmlNode element = new WbxmlNode(3598);
                // A true value takes AR.A(42) and a false value takes AR.A(39). The same pair of
                // strings is used for every bool field in this method.
                element.Text = DevicePasswordEnabled.Value ? AR.A(42) : AR.A(39);
                doc.Add(element);
            }
            if (AlphanumericDevicePasswordRequired != null) {
                WbxmlNode element = new WbxmlNode(3599);
                element.Text = AlphanumericDevicePasswordRequired.Value ? AR.A(42) : AR.A(39);
                doc.Add(element);
            }
            if (PasswordRecoveryEnabled != null) {
                // Tag 3601 comes before 3600 here because the blocks follow the order in which the
                // fields are declared.
                WbxmlNode element = new WbxmlNode(3601);
                element.Text = PasswordRecoveryEnabled.Value ? AR.A(42) : AR.A(39);
                doc.Add(element);
            }
            if (RequireStorageCardEncryption != null) {
                WbxmlNode element = new WbxmlNode(3600);
                element.Text = RequireStorageCardEncryption.Value ? AR.A(42) : AR.A(39);
                doc.Add(element);
            }
            if (AttachmentsEnabled != null) {
                WbxmlNode element = new WbxmlNode(3603);
                element.Text = AttachmentsEnabled.Value ? AR.A(42) : AR.A(39);
                doc.Add(element);
            }
            if (MinDevicePasswordLength != null) {
                WbxmlNode element = new WbxmlNode(3604);
                // Invariant culture keeps the text free of locale-specific formatting. For
                // example, a length of 8 is written as "8" whatever the thread culture is.
                element.Text = MinDevicePasswordLength.Value.ToString(CultureInfo.InvariantCulture);
                doc.Add(element);
            }
            if (MaxInactivityTimeDeviceLock != null) {
                WbxmlNode element = new WbxmlNode(3605);
                element.Text = MaxInactivityTimeDeviceLock.Value.ToString(CultureInfo.InvariantCulture);
                doc.Add(element);
            }
            if (MaxDevicePasswordFailedAttempts != null) {
                WbxmlNode element = new WbxmlNode(3606);
                element.Text = MaxDevicePasswordFailedAttempts.Value.ToString(CultureInfo.InvariantCulture);
                doc.Add(element);
            }
            if (MaxAttachmentSize != null) {
                WbxmlNode element = new WbxmlNode(3607);
                element.Text = MaxAttachmentSize.Value.ToString(CultureInfo.InvariantCulture);
                doc.Add(element);
            }
            if (AllowSimpleDevicePassword != null) {
                WbxmlNode element = new WbxmlNode(3608);
                element.Text = AllowSimpleDevicePassword.Value ? AR.A(42) : AR.A(39);
                doc.Add(element);
            }
            if (DevicePasswordExpiration != null) {
                WbxmlNode element = new WbxmlNode(3609);
                element.Text = DevicePasswordExpiration.Value.ToString(CultureInfo.InvariantCulture);
                doc.Add(element);
            }
            if (DevicePasswordHistory != null) {
                WbxmlNode element = new WbxmlNode(3610);
                element.Text = DevicePasswordHistory.Value.ToString(CultureInfo.InvariantCulture);
                doc.Add(element);
            }
            if (AllowStorageCard != null) {
                WbxmlNode element = new WbxmlNode(3611);
                element.Text = AllowStorageCard.Value ? AR.A(42) : AR.A(39);
                doc.Add(element);
            }
            if (AllowCamera != null) {
                WbxmlNode element = new WbxmlNode(3612);
                element.Text = AllowCamera.Value ? AR.A(42) : AR.A(39);
                doc.Add(element);
            }
            if (RequireDeviceEncryption != null) {
                WbxmlNode element = new WbxmlNode(3613);
                element.Text = RequireDeviceEncryption.Value ? AR.A(42) : AR.A(39);
                doc.Add(element);
            }
            if (AllowUnsignedApplications != null) {
                WbxmlNode element = new WbxmlNode(3614);
                element.Text = AllowUnsignedApplications.Value ? AR.A(42) : AR.A(39);
                doc.Add(element);
            }
            if (AllowUnsignedInstallationPackages != null) {
                WbxmlNode element = new WbxmlNode(3615);
                element.Text = AllowUnsignedInstallationPackages.Value ? AR.A(42) : AR.A(39);
                doc.Add(element);
            }
            if (MinDevicePasswordComplexCharacters != null) {
                WbxmlNode element = new WbxmlNode(3616);
                element.Text = MinDevicePasswordComplexCharacters.Value.ToString(CultureInfo.InvariantCulture);
                doc.Add(element);
            }
            if (AllowWiFi != null) {
                WbxmlNode element = new WbxmlNode(3617);
                element.Text = AllowWiFi.Value ? AR.A(42) : AR.A(39);
                doc.Add(element);
            }
            if (AllowTextMessaging != null) {
                WbxmlNode element = new WbxmlNode(3618);
                element.Text = AllowTextMessaging.Value ? AR.A(42) : AR.A(39);
                doc.Add(element);
            }
            if (AllowPopImapEmail != null) {
                WbxmlNode element = new WbxmlNode(3619);
                element.Text = AllowPopImapEmail.Value ? AR.A(42) : AR.A(39);
                doc.Add(element);
            }
            if (AllowBluetooth != null) {
                WbxmlNode element = new WbxmlNode(3620);
                // Written as a number, so a value of 2 becomes "2" and not one of the flag
                // strings.
                element.Text = AllowBluetooth.Value.ToString(CultureInfo.InvariantCulture);
                doc.Add(element);
            }
            if (AllowIrDA != null) {
                WbxmlNode element = new WbxmlNode(3621);
                element.Text = AllowIrDA.Value ? AR.A(42) : AR.A(39);
                doc.Add(element);
            }
            if (RequireManualSyncWhenRoaming != null) {
                WbxmlNode element = new WbxmlNode(3622);
                element.Text = RequireManualSyncWhenRoaming.Value ? AR.A(42) : AR.A(39);
                doc.Add(element);
            }
            if (AllowDesktopSync != null) {
                WbxmlNode element = new WbxmlNode(3623);
                element.Text = AllowDesktopSync.Value ? AR.A(42) : AR.A(39);
                doc.Add(element);
            }
            if (MaxCalendarAgeFilter != null) {
                WbxmlNode element = new WbxmlNode(3624);
                element.Text = MaxCalendarAgeFilter.Value.ToString(CultureInfo.InvariantCulture);
                doc.Add(element);
            }
            if (AllowHtmlEmail != null) {
                WbxmlNode element = new WbxmlNode(3625);
                element.Text = AllowHtmlEmail.Value ? AR.A(42) : AR.A(39);
                doc.Add(element);
            }
            if (MaxEmailAgeFilter != null) {
                WbxmlNode element = new WbxmlNode(3626);
                element.Text = MaxEmailAgeFilter.Value.ToString(CultureInfo.InvariantCulture);
                doc.Add(element);
            }
            if (MaxEmailBodyTruncationSize != null) {
                WbxmlNode element = new WbxmlNode(3627);
                // Any non-null string is emitted as-is, including an empty one. Only null
                // suppresses the element.
                element.Text = MaxEmailBodyTruncationSize;
                doc.Add(element);
            }
            if (MaxEmailHtmlBodyTruncationSize != null) {
                WbxmlNode element = new WbxmlNode(3628);
                element.Text = MaxEmailHtmlBodyTruncationSize;
                doc.Add(element);
            }
            if (RequireSignedSmimeMessages != null) {
                WbxmlNode element = new WbxmlNode(3629);
                element.Text = RequireSignedSmimeMessages.Value ? AR.A(42) : AR.A(39);
                doc.Add(element);
            }
            if (RequireEncryptedSmimeMessages != null) {
                WbxmlNode element = new WbxmlNode(3630);
                element.Text = RequireEncryptedSmimeMessages.Value ? AR.A(42) : AR.A(39);
                doc.Add(element);
            }
            if (RequireSignedSmimeAlgorithm != null) {
                WbxmlNode element = new WbxmlNode(3631);
                element.Text = RequireSignedSmimeAlgorithm.Value.ToString(CultureInfo.InvariantCulture);
                doc.Add(element);
            }
            if (RequireEncryptionSmimeAlgorithm != null) {
                WbxmlNode element = new WbxmlNode(3632);
                element.Text = RequireEncryptionSmimeAlgorithm.Value.ToString(CultureInfo.InvariantCulture);
                doc.Add(element);
            }
            if (AllowSmimeEncryptionAlgorithmNegotiation != null) {
                WbxmlNode element = new WbxmlNode(3633);
                element.Text = AllowSmimeEncryptionAlgorithmNegotiation.Value.ToString(CultureInfo.InvariantCulture);
                doc.Add(element);
            }
            if (AllowSmimeSoftCerts != null) {
                WbxmlNode element = new WbxmlNode(3634);
                element.Text = AllowSmimeSoftCerts.Value ? AR.A(42) : AR.A(39);
                doc.Add(element);
            }
            if (AllowBrowser != null) {
                WbxmlNode element = new WbxmlNode(3635);
                element.Text = AllowBrowser.Value ? AR.A(42) : AR.A(39);
                doc.Add(element);
            }
            if (AllowConsumerEmail != null) {
                WbxmlNode element = new WbxmlNode(3636);
                element.Text = AllowConsumerEmail.Value ? AR.A(42) : AR.A(39);
                doc.Add(element);
            }
            if (AllowRemoteDesktop != null) {
                WbxmlNode element = new WbxmlNode(3637);
                element.Text = AllowRemoteDesktop.Value ? AR.A(42) : AR.A(39);
                doc.Add(element);
            }
            if (AllowInternetSharing != null) {
                WbxmlNode element = new WbxmlNode(3638);
                element.Text = AllowInternetSharing.Value ? AR.A(42) : AR.A(39);
                doc.Add(element);
            }
            if (UnapprovedInRomApplicationList != null) {
                // Appended as a complete subtree, so its element always follows the scalar
                // settings.
                doc.Add(UnapprovedInRomApplicationList.ToNode());
            }
            if (ApprovedApplicationList != null) {
                doc.Add(ApprovedApplicationList.ToNode());
            }
            // The caller gets a newly built tree and can add it to a larger document.
            return doc;
        }
    }

    /// <summary>
    /// Wraps a list of names that ToNode renders as repeated child elements under one container.
    /// </summary>
    internal sealed class UnapprovedInRomApplicationList {
        internal List<string> ApplicationNames;


        public UnapprovedInRomApplicationList() {
        }

        public WbxmlNode ToNode() {
            // The container is created even when ApplicationNames is null, so a null list and an
            // empty list both produce an empty container.
            var list = new WbxmlNode(3639);
            if (ApplicationNames != null) {
                // Names are written in list order, and duplicates are kept. Each name produces its
                // own child element.
                foreach (var name in ApplicationNames) {
                    WbxmlNode val = new WbxmlNode(3640);
                    val.Text = name;
                    list.Add(val);
                }
            }
            return list;
        }
    }

    /// <summary>
    /// Same pattern as UnapprovedInRomApplicationList, but with different container and item tags.
    /// </summary>
    internal sealed class ApprovedApplicationList {
        internal List<string> Hashes;


        public ApprovedApplicationList() {
        }

        public WbxmlNode ToNode() {
            // An empty container is emitted when Hashes is null or empty.
            var list = new WbxmlNode(3641);
            if (Hashes != null) {
                // Each string is copied as element text without validation, in list order.
                foreach (var hash in Hashes) {
                    WbxmlNode val = new WbxmlNode(3642);
                    val.Text = hash;
                    list.Add(val);
                }
            }
            return list;
        }
    }

    /// <summary>
    /// Parsed view of a received node. Either field stays null when no child with its tag is
    /// present.
    /// </summary>
    internal sealed class Provision {
        internal DeviceInformation DeviceInformation;
        internal Policies Policies;

        internal Provision(WbxmlNode node) {
            // Children with any other tag are ignored. If a tag appears twice, the later child
            // replaces the object built from the earlier one.
            foreach (WbxmlNode child in node.Children) {
                switch (child.Tag) {
                    case 3590:
                        Policies = new Policies(child);
                        break;
                    case 4630:
                        DeviceInformation = new DeviceInformation(child);
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Holds only the set object built from the child with tag 4616.
    /// </summary>
    internal sealed class DeviceInformation {
        internal DeviceInformationSet Set;


        internal DeviceInformation(WbxmlNode node) {
            foreach (WbxmlNode child in node.Children) {
                // If several children carry tag 4616, only the last one is kept in Set.
                if (child.Tag == 4616) {
                    Set = new DeviceInformationSet(child);
                }
            }
        }
    }

    /// <summary>
    /// All values are kept as raw text, with no parsing or validation. EnableOutboundSms, for
    /// instance, stays a string.
    /// </summary>
    internal sealed class DeviceInformationSet {
        internal string Model, Imei, FriendlyName, OS, OSLanguage, PhoneNumber, UserAgent, EnableOutboundSms, MobileOperator;


        /// <summary>
        /// Fields whose tags do not appear stay null. A repeated tag overwrites the earlier value,
        /// so the last occurrence wins.
        /// </summary>
        internal DeviceInformationSet(WbxmlNode node) {
            foreach (WbxmlNode child in node.Children) {
                switch (child.Tag) {
                    case 4631:
                        Model = child.Text;
                        break;
                    case 4632:
                        Imei = child.Text;
                        break;
                    case 4633:
                        FriendlyName = child.Text;
                        break;
                    case 4634:
                        OS = child.Text;
                        break;
                    case 4635:
                        OSLanguage = child.Text;
                        break;
                    case 4636:
                        PhoneNumber = child.Text;
                        break;
                    case 4640:
                        UserAgent = child.Text;
                        break;
                    case 4641:
                        EnableOutboundSms = child.Text;
                        break;
                    case 4642:
                        MobileOperator = child.Text;
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Collects every child with tag 3591 as a Policy, in document order.
    /// </summary>
    internal sealed class Policies {
        /// <summary>
        /// Stays null, not empty, when the node has no matching children, so callers must check for
        /// null before iterating.
        /// </summary>
        internal List<Policy> Items;


        internal Policies(WbxmlNode node) {
            foreach (WbxmlNode child in node.Children) {
                if (child.Tag == 3591) {
                    // The list is created lazily on the first match, which is why Items is null
                    // when there are no matches.
                    if (Items == null) {
                        Items = new List<Policy>();
                    }
                    Items.Add(new Policy(child));
                }
            }
        }
    }

    /// <summary>
    /// A single parsed entry. PolicyType and PolicyKey stay raw text, and Status is the only value
    /// converted to a number.
    /// </summary>
    internal sealed class Policy {
        internal string PolicyType, PolicyKey;
        internal byte? Status;


        /// <summary>
        /// Unrecognized children are skipped. A repeated tag overwrites the earlier value.
        /// </summary>
        internal Policy(WbxmlNode node) {
            foreach (WbxmlNode child in node.Children) {
                switch (child.Tag) {
                    case 3592:
                        PolicyType = child.Text;
                        break;
                    case 3593:
                        PolicyKey = child.Text;
                        break;
                    case 3595:
                        // Text that is null leaves Status null. Otherwise Byte.Parse runs with the
                        // current culture and throws for non-numeric text, or for a value outside
                        // 0 to 255 such as "300". That exception escapes the constructor and
                        // aborts parsing of the whole enclosing Provision.
                        Status = child.Text != null ? Byte.Parse(child.Text) : null;
                        break;
                }
            }
        }
    }
}
