using System;
using System.Collections.Generic;
using System.Globalization;

namespace A {
    /// <summary>
    /// Every setting is nullable, and null means the setting is left out of the document entirely
    /// rather than sent with a default. Set only the fields the policy should state.
    /// </summary>
    internal sealed class EasProvisionDoc {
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
        internal byte? AllowBluetooth;
        internal bool? AllowIrDA, RequireManualSyncWhenRoaming, AllowDesktopSync;
        internal uint? MaxCalendarAgeFilter;
        internal bool? AllowHtmlEmail;
        internal uint? MaxEmailAgeFilter;
        internal string MaxEmailBodyTruncationSize, MaxEmailHtmlBodyTruncationSize;
        internal bool? RequireSignedSmimeMessages, RequireEncryptedSmimeMessages;
        internal uint? RequireSignedSmimeAlgorithm, RequireEncryptionSmimeAlgorithm, AllowSmimeEncryptionAlgorithmNegotiation;
        internal bool? AllowSmimeSoftCerts, AllowBrowser, AllowConsumerEmail, AllowRemoteDesktop, AllowInternetSharing;
        internal UnapprovedInRomApplicationList UnapprovedInRomApplicationList;
        internal ApprovedApplicationList ApprovedApplicationList;


        public EasProvisionDoc() {
        }

        /// <summary>
        /// Builds a new tree on every call and never changes this object's fields, so repeated
        /// calls give equal output. Children are appended in the order of the checks below, so
        /// moving a block moves its element in the output.
        /// </summary>
        public HP ToNode() {
            var doc = new HP(3597);
            if (DevicePasswordEnabled != null) {
                HP element = new HP(3598);
                // Each boolean picks one of two fixed AR.A values for true and false. Every
                // boolean block below uses the same pair, so changing one pair alone makes that
                // field disagree with the rest.
                element.C = DevicePasswordEnabled.Value ? AR.A(42) : AR.A(39);
                doc.F(element);
            }
            if (AlphanumericDevicePasswordRequired != null) {
                HP element = new HP(3599);
                element.C = AlphanumericDevicePasswordRequired.Value ? AR.A(42) : AR.A(39);
                doc.F(element);
            }
            if (PasswordRecoveryEnabled != null) {
                HP element = new HP(3601);
                element.C = PasswordRecoveryEnabled.Value ? AR.A(42) : AR.A(39);
                doc.F(element);
            }
            if (RequireStorageCardEncryption != null) {
                // This block is appended after the 3601 block even though its code is lower.
                // Output order follows the code order, not the numeric order of the codes.
                HP element = new HP(3600);
                element.C = RequireStorageCardEncryption.Value ? AR.A(42) : AR.A(39);
                doc.F(element);
            }
            if (AttachmentsEnabled != null) {
                HP element = new HP(3603);
                element.C = AttachmentsEnabled.Value ? AR.A(42) : AR.A(39);
                doc.F(element);
            }
            if (MinDevicePasswordLength != null) {
                HP element = new HP(3604);
                // Numbers are formatted with the invariant culture so the text never depends on
                // the desktop's regional settings. A byte of 4 is written as "4".
                element.C = MinDevicePasswordLength.Value.ToString(CultureInfo.InvariantCulture);
                doc.F(element);
            }
            if (MaxInactivityTimeDeviceLock != null) {
                HP element = new HP(3605);
                element.C = MaxInactivityTimeDeviceLock.Value.ToString(CultureInfo.InvariantCulture);
                doc.F(element);
            }
            if (MaxDevicePasswordFailedAttempts != null) {
                HP element = new HP(3606);
                element.C = MaxDevicePasswordFailedAttempts.Value.ToString(CultureInfo.InvariantCulture);
                doc.F(element);
            }
            if (MaxAttachmentSize != null) {
                HP element = new HP(3607);
                element.C = MaxAttachmentSize.Value.ToString(CultureInfo.InvariantCulture);
                doc.F(element);
            }
            if (AllowSimpleDevicePassword != null) {
                HP element = new HP(3608);
                element.C = AllowSimpleDevicePassword.Value ? AR.A(42) : AR.A(39);
                doc.F(element);
            }
            if (DevicePasswordExpiration != null) {
                HP element = new HP(3609);
                element.C = DevicePasswordExpiration.Value.ToString(CultureInfo.InvariantCulture);
                doc.F(element);
            }
            if (DevicePasswordHistory != null) {
                HP element = new HP(3610);
                element.C = DevicePasswordHistory.Value.ToString(CultureInfo.InvariantCulture);
                doc.F(element);
            }
            if (AllowStorageCard != null) {
                HP element = new HP(3611);
                element.C = AllowStorageCard.Value ? AR.A(42) : AR.A(39);
                doc.F(element);
            }
            if (AllowCamera != null) {
                HP element = new HP(3612);
                element.C = AllowCamera.Value ? AR.A(42) : AR.A(39);
                doc.F(element);
            }
            if (RequireDeviceEncryption != null) {
                HP element = new HP(3613);
                element.C = RequireDeviceEncryption.Value ? AR.A(42) : AR.A(39);
                doc.F(element);
            }
            if (AllowUnsignedApplications != null) {
                HP element = new HP(3614);
                element.C = AllowUnsignedApplications.Value ? AR.A(42) : AR.A(39);
                doc.F(element);
            }
            if (AllowUnsignedInstallationPackages != null) {
                HP element = new HP(3615);
                element.C = AllowUnsignedInstallationPackages.Value ? AR.A(42) : AR.A(39);
                doc.F(element);
            }
            if (MinDevicePasswordComplexCharacters != null) {
                HP element = new HP(3616);
                element.C = MinDevicePasswordComplexCharacters.Value.ToString(CultureInfo.InvariantCulture);
                doc.F(element);
            }
            if (AllowWiFi != null) {
                HP element = new HP(3617);
                element.C = AllowWiFi.Value ? AR.A(42) : AR.A(39);
                doc.F(element);
            }
            if (AllowTextMessaging != null) {
                HP element = new HP(3618);
                element.C = AllowTextMessaging.Value ? AR.A(42) : AR.A(39);
                doc.F(element);
            }
            if (AllowPopImapEmail != null) {
                HP element = new HP(3619);
                element.C = AllowPopImapEmail.Value ? AR.A(42) : AR.A(39);
                doc.F(element);
            }
            // This setting is a byte, not a bool, so it is written as its number rather than
            // through the true/false pair. Any value from 0 to 255 passes through unchecked.
            if (AllowBluetooth != null) {
                HP element = new HP(3620);
                element.C = AllowBluetooth.Value.ToString(CultureInfo.InvariantCulture);
                doc.F(element);
            }
            if (AllowIrDA != null) {
                HP element = new HP(3621);
                element.C = AllowIrDA.Value ? AR.A(42) : AR.A(39);
                doc.F(element);
            }
            if (RequireManualSyncWhenRoaming != null) {
                HP element = new HP(3622);
                element.C = RequireManualSyncWhenRoaming.Value ? AR.A(42) : AR.A(39);
                doc.F(element);
            }
            if (AllowDesktopSync != null) {
                HP element = new HP(3623);
                element.C = AllowDesktopSync.Value ? AR.A(42) : AR.A(39);
                doc.F(element);
            }
            if (MaxCalendarAgeFilter != null) {
                HP element = new HP(3624);
                element.C = MaxCalendarAgeFilter.Value.ToString(CultureInfo.InvariantCulture);
                doc.F(element);
            }
            if (AllowHtmlEmail != null) {
                HP element = new HP(3625);
                element.C = AllowHtmlEmail.Value ? AR.A(42) : AR.A(39);
                doc.F(element);
            }
            if (MaxEmailAgeFilter != null) {
                HP element = new HP(3626);
                element.C = MaxEmailAgeFilter.Value.ToString(CultureInfo.InvariantCulture);
                doc.F(element);
            }
            // These two sizes are held as strings and written unchanged, with no formatting or
            // range check. Any non-null string, including an empty one, still produces an element.
            if (MaxEmailBodyTruncationSize != null) {
                HP element = new HP(3627);
                element.C = MaxEmailBodyTruncationSize;
                doc.F(element);
            }
            if (MaxEmailHtmlBodyTruncationSize != null) {
                HP element = new HP(3628);
                element.C = MaxEmailHtmlBodyTruncationSize;
                doc.F(element);
            }
            if (RequireSignedSmimeMessages != null) {
                HP element = new HP(3629);
                element.C = RequireSignedSmimeMessages.Value ? AR.A(42) : AR.A(39);
                doc.F(element);
            }
            if (RequireEncryptedSmimeMessages != null) {
                HP element = new HP(3630);
                element.C = RequireEncryptedSmimeMessages.Value ? AR.A(42) : AR.A(39);
                doc.F(element);
            }
            if (RequireSignedSmimeAlgorithm != null) {
                HP element = new HP(3631);
                element.C = RequireSignedSmimeAlgorithm.Value.ToString(CultureInfo.InvariantCulture);
                doc.F(element);
            }
            if (RequireEncryptionSmimeAlgorithm != null) {
                HP element = new HP(3632);
                element.C = RequireEncryptionSmimeAlgorithm.Value.ToString(CultureInfo.InvariantCulture);
                doc.F(element);
            }
            // This field is a uint, not a bool, so it is written as a number.
            if (AllowSmimeEncryptionAlgorithmNegotiation != null) {
                HP element = new HP(3633);
                element.C = AllowSmimeEncryptionAlgorithmNegotiation.Value.ToString(CultureInfo.InvariantCulture);
                doc.F(element);
            }
            if (AllowSmimeSoftCerts != null) {
                HP element = new HP(3634);
                element.C = AllowSmimeSoftCerts.Value ? AR.A(42) : AR.A(39);
                doc.F(element);
            }
            if (AllowBrowser != null) {
                HP element = new HP(3635);
                element.C = AllowBrowser.Value ? AR.A(42) : AR.A(39);
                doc.F(element);
            }
            if (AllowConsumerEmail != null) {
                HP element = new HP(3636);
                element.C = AllowConsumerEmail.Value ? AR.A(42) : AR.A(39);
                doc.F(element);
            }
            if (AllowRemoteDesktop != null) {
                HP element = new HP(3637);
                element.C = AllowRemoteDesktop.Value ? AR.A(42) : AR.A(39);
                doc.F(element);
            }
            if (AllowInternetSharing != null) {
                HP element = new HP(3638);
                element.C = AllowInternetSharing.Value ? AR.A(42) : AR.A(39);
                doc.F(element);
            }
            // A non-null list object always adds its container, even when it holds no names. Only
            // a null reference leaves the container out.
            if (UnapprovedInRomApplicationList != null) {
                doc.F(UnapprovedInRomApplicationList.ToNode());
            }
            if (ApprovedApplicationList != null) {
                doc.F(ApprovedApplicationList.ToNode());
            }
            return doc;
        }
    }

    internal sealed class UnapprovedInRomApplicationList {
        internal List<string> ApplicationNames;


        public UnapprovedInRomApplicationList() {
        }

        public HP ToNode() {
            // A null ApplicationNames gives an empty container rather than no container. Names are
            // written in list order and duplicates are kept.
            var list = new HP(3639);
            if (ApplicationNames != null) {
                foreach (var name in ApplicationNames) {
                    HP val = new HP(3640);
                    val.C = name;
                    list.F(val);
                }
            }
            return list;
        }
    }

    internal sealed class ApprovedApplicationList {
        internal List<string> Hashes;


        public ApprovedApplicationList() {
        }

        public HP ToNode() {
            // Hashes are written unchanged and in list order; duplicates are kept. A null list
            // gives an empty container.
            var list = new HP(3641);
            if (Hashes != null) {
                foreach (var hash in Hashes) {
                    HP val = new HP(3642);
                    val.C = hash;
                    list.F(val);
                }
            }
            return list;
        }
    }

    internal sealed class Provision {
        internal DeviceInformation DeviceInformation;
        internal Policies Policies;

        /// <summary>
        /// Children with any other code are skipped. If a code appears more than once, the later
        /// child replaces the earlier one. Either field stays null when its child is absent, so
        /// callers must check both.
        /// </summary>
        internal Provision(HP node) {
            foreach (HP child in node.H) {
                switch (child.A) {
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

    internal sealed class DeviceInformation {
        internal DeviceInformationSet Set;


        /// <summary>
        /// Set stays null when no matching child is present. If several match, the last one wins.
        /// </summary>
        internal DeviceInformation(HP node) {
            foreach (HP child in node.H) {
                if (child.A == 4616) {
                    Set = new DeviceInformationSet(child);
                }
            }
        }
    }

    internal sealed class DeviceInformationSet {
        internal string Model, Imei, FriendlyName, OS, OSLanguage, PhoneNumber, UserAgent, EnableOutboundSms, MobileOperator;


        /// <summary>
        /// Each field keeps the child's text exactly as received and stays null if its child is
        /// missing. Repeated codes overwrite earlier values. EnableOutboundSms is kept as text, not
        /// converted to a bool.
        /// </summary>
        internal DeviceInformationSet(HP node) {
            foreach (HP child in node.H) {
                switch (child.A) {
                    case 4631:
                        Model = child.C;
                        break;
                    case 4632:
                        Imei = child.C;
                        break;
                    case 4633:
                        FriendlyName = child.C;
                        break;
                    case 4634:
                        OS = child.C;
                        break;
                    case 4635:
                        OSLanguage = child.C;
                        break;
                    case 4636:
                        PhoneNumber = child.C;
                        break;
                    case 4640:
                        UserAgent = child.C;
                        break;
                    case 4641:
                        EnableOutboundSms = child.C;
                        break;
                    case 4642:
                        MobileOperator = child.C;
                        break;
                }
            }
        }
    }

    internal sealed class Policies {
        internal List<Policy> Items;


        /// <summary>
        /// Items is created only when the first matching child appears, so a reply with no policies
        /// leaves it null rather than empty. Check for null before iterating.
        /// </summary>
        internal Policies(HP node) {
            foreach (HP child in node.H) {
                if (child.A == 3591) {
                    if (Items == null) {
                        Items = new List<Policy>();
                    }
                    // Policies keep the order they appear in the reply, and duplicates are kept.
                    Items.Add(new Policy(child));
                }
            }
        }
    }

    internal sealed class Policy {
        internal string PolicyType, PolicyKey;
        internal byte? Status;


        /// <summary>
        /// Missing children leave PolicyType, PolicyKey and Status null. PolicyKey is kept as raw
        /// text and never parsed.
        /// </summary>
        internal Policy(HP node) {
            foreach (HP child in node.H) {
                switch (child.A) {
                    case 3592:
                        PolicyType = child.C;
                        break;
                    case 3593:
                        PolicyKey = child.C;
                        break;
                    case 3595:
                        // Byte.Parse throws FormatException for non-numeric text and
                        // OverflowException above 255. Either one aborts building the whole
                        // Provision. A null text leaves Status null instead.
                        Status = child.C != null ? Byte.Parse(child.C) : (byte?)null;
                        break;
                }
            }
        }
    }
}
