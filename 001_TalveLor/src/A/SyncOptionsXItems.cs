/*
 * Turns parsed WBXML request nodes into sync collection, option and body preference objects, and
 * builds WBXML nodes for provisioning policies to send back. Each reading constructor walks the
 * children of one node once and matches numeric tag values. It ignores any tag it does not know
 * and hands nested nodes to their own constructors. The Build methods go the other way:
 * ProvisionPolicies calls ProvisionPolicy.Build, which calls ProvisionData.Build. Each method
 * creates its own element and appends only the children whose fields are set.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using TalveLor;

namespace A
{
    internal sealed class SyncCollectionRequest
    {
        internal string SyncKey;
        internal string CollectionId;
        internal SyncEmptyElementRequest Supported;
        internal bool? DeletesAsMoves;
        internal bool? GetChanges;
        internal uint? WindowSize;
        internal bool? ConversationMode;
        internal List<SyncOptions> Options;
        internal SyncCommandsRequest Commands;

        /// <summary>
        /// A later child with the same scalar tag overwrites the earlier value. Nested requests are
        /// parsed eagerly, so an error anywhere in the subtree aborts the whole constructor.
        /// </summary>
        internal SyncCollectionRequest(WbxmlNode element)
        {
            foreach (WbxmlNode child in element.Children)
            {
                switch (child.Tag)
                {
                    case 11: { SyncKey = child.Text; break; }
                    case 18: { CollectionId = child.Text; break; }
                    case 32: { Supported = new SyncEmptyElementRequest(child); break; }
                    // An empty flag element counts as true. Otherwise the text is parsed as an
                    // integer, so "0" gives false, "2" gives true, and non-numeric text throws
                    // FormatException.
                    case 30: { DeletesAsMoves = (child.Text == null || int.Parse(child.Text) != 0); break; }
                    case 19: { GetChanges = (child.Text == null || int.Parse(child.Text) != 0); break; }
                    // uint.Parse rejects negative text such as "-1" with OverflowException instead
                    // of wrapping it.
                    case 21: { WindowSize = (child.Text != null ? uint.Parse(child.Text) : null); break; }
                    case 39: { ConversationMode = (child.Text == null || int.Parse(child.Text) != 0); break; }
                    // Unlike the scalar fields, repeated option elements accumulate in document
                    // order. The list is created lazily, so it stays null when no options child
                    // appears.
                    case 23: { if (Options == null) Options = new List<SyncOptions>(); Options.Add(new SyncOptions(child)); break; }
                    case 22: { Commands = new SyncCommandsRequest(child); break; }
                }
            }
        }
    }

    internal sealed class SyncOptions
    {
        internal byte? FilterType;
        internal byte? Conflict;
        internal byte? MimeTruncation;
        internal byte? MimeSupport;
        internal string ClassName;
        internal uint? MaxItems;
        internal List<BodyPreference> BodyPreferences;
        internal BodyPreferenceRequest BodyPartPreference;
        internal bool? RightsManagementSupport;

        internal SyncOptions(WbxmlNode element)
        {
            foreach (WbxmlNode child in element.Children)
            {
                switch (child.Tag)
                {
                    // byte.Parse rejects values above 255, so a text of "300" throws
                    // OverflowException rather than being truncated.
                    case 24: { FilterType = (child.Text != null ? byte.Parse(child.Text) : null); break; }
                    case 27: { Conflict = (child.Text != null ? byte.Parse(child.Text) : null); break; }
                    case 35: { MimeTruncation = (child.Text != null ? byte.Parse(child.Text) : null); break; }
                    case 34: { MimeSupport = (child.Text != null ? byte.Parse(child.Text) : null); break; }
                    case 16: { ClassName = child.Text; break; }
                    case 40: { MaxItems = (child.Text != null ? uint.Parse(child.Text) : null); break; }
                    // Repeated body preferences accumulate in document order. The list stays null
                    // when none are present.
                    case 4357: { if (BodyPreferences == null) BodyPreferences = new List<BodyPreference>(); BodyPreferences.Add(new BodyPreference(child)); break; }
                    case 4377: { BodyPartPreference = new BodyPreferenceRequest(child); break; }
                    case 6149: { RightsManagementSupport = (child.Text == null || int.Parse(child.Text) != 0); break; }
                }
            }
        }
    }

    internal sealed class BodyPreference
    {
        internal uint? Type;
        internal uint? TruncationSize;
        internal bool? AllOrNone;
        internal byte? Preview;

        internal BodyPreference(WbxmlNode element)
        {
            foreach (WbxmlNode child in element.Children)
            {
                switch (child.Tag)
                {
                    case 4358: { Type = (child.Text != null ? uint.Parse(child.Text) : null); break; }
                    case 4359: { TruncationSize = (child.Text != null ? uint.Parse(child.Text) : null); break; }
                    // Uses the same flag rule as the other booleans: no text means true, and "0"
                    // means false.
                    case 4360: { AllOrNone = (child.Text == null || int.Parse(child.Text) != 0); break; }
                    case 4376: { Preview = (child.Text != null ? byte.Parse(child.Text) : null); break; }
                }
            }
        }
    }

    internal sealed class ProvisionPolicies
    {
        internal List<ProvisionPolicy> Policies;

        /// <summary>
        /// Produces an empty policies element when Policies is null. Otherwise it writes one child
        /// per policy in list order; a null entry in the list throws at policy.Build.
        /// </summary>
        public WbxmlNode Build()
        {
            WbxmlNode element = new WbxmlNode(3590);

            if (Policies != null)
            {
                foreach (ProvisionPolicy policy in Policies)
                {
                    element.Add(policy.Build());
                }
            }

            return element;
        }
    }

    internal sealed class ProvisionPolicy
    {
        internal string PolicyType;
        internal byte? Status;
        internal string PolicyKey;
        internal ProvisionData Data;

        /// <summary>
        /// Children are appended in a fixed order: type, status, key, then data. Any null field is
        /// left out entirely rather than written as an empty element.
        /// </summary>
        public WbxmlNode Build()
        {
            WbxmlNode element = new WbxmlNode(3591);

            if (PolicyType != null)
            {
                WbxmlNode policyTypeElement = new WbxmlNode(3592);
                policyTypeElement.Text = PolicyType;
                element.Add(policyTypeElement);
            }

            if (Status != null)
            {
                WbxmlNode statusElement = new WbxmlNode(3595);
                // Invariant culture keeps the number as plain digits whatever the thread culture;
                // for example, status 1 becomes "1".
                statusElement.Text = Status.Value.ToString(CultureInfo.InvariantCulture);
                element.Add(statusElement);
            }

            if (PolicyKey != null)
            {
                WbxmlNode policyKeyElement = new WbxmlNode(3593);
                policyKeyElement.Text = PolicyKey;
                element.Add(policyKeyElement);
            }

            if (Data != null)
            {
                element.Add(Data.Build());
            }

            return element;
        }
    }

    internal sealed class ProvisionData
    {
        internal EasProvisionDoc ProvisionDocument;

        /// <summary>
        /// The data element is always written, even when ProvisionDocument is null, in which case
        /// it has no children.
        /// </summary>
        public WbxmlNode Build()
        {
            WbxmlNode element = new WbxmlNode(3594);

            if (ProvisionDocument != null)
            {
                element.Add(ProvisionDocument.ToNode());
            }

            return element;
        }
    }
}
