/*
 * Models the ResolveRecipients command. The request side parses a node top-down. The request
 * collects every tag 2576 text into a list and hands the options child to an options class, which
 * reads numeric limits and passes the nested availability and picture nodes to their own classes.
 * The response side runs the other way: the caller fills fields, and XSerialize walks down through
 * each resolution, each resolved recipient and its availability, certificate and picture parts,
 * emitting a child only for fields that are set. Several classes share tag 2567 for status and tag
 * 2578 for a recipient count.
 */
using System.Collections.Generic;
using System.Globalization;

namespace TalveLor
{
    /*!
     * @brief ResolveRecipients 応答
     */
    internal sealed class ResolveRecipientsResponse
    {
        #region フィールド

        /// <summary>
        /// Both fields are optional. A response with neither set serializes to an empty tag 2565
        /// element.
        /// </summary>
        internal uint? status;
        internal List<RecipientResolution> responses;

        #endregion

        #region メソッド

        public WbxmlNode XSerialize()
        {
            // The overall status goes before the per-recipient entries, which follow as one tag
            // 2566 child per resolution in list order.
            var root = new WbxmlNode(2565);

            if (this.status.HasValue)
            {
                var elementStatus = new WbxmlNode(2567);
                elementStatus.Text = this.status.Value.ToString(CultureInfo.InvariantCulture);
                root.Add(elementStatus);
            }

            if (this.responses != null)
            {
                // Every entry must be non-null, because XSerialize is called on each one.
                foreach (RecipientResolution response in this.responses)
                {
                    root.Add(response.XSerialize());
                }
            }

            return root;
        }

        #endregion
    }

    /*!
     * @brief 宛先ごとの解決結果
     */
    internal sealed class RecipientResolution
    {
        #region フィールド

        /// <summary>
        /// to carries the queried name back in a tag 2576 child, the same tag the request uses for
        /// each name to resolve.
        /// </summary>
        internal string to;
        internal uint? status;
        internal uint? recipientCount;
        internal List<ResolvedRecipient> recipients;

        #endregion

        #region メソッド

        public WbxmlNode XSerialize()
        {
            // Child order is fixed: to, status, recipient count, then one tag 2569 node per
            // resolved recipient. For example, to "a" with status 1 and no recipients yields a
            // 2566 node holding 2576 "a" and 2567 "1".
            var root = new WbxmlNode(2566);

            if (this.to != null)
            {
                var elementTo = new WbxmlNode(2576);
                elementTo.Text = this.to;
                root.Add(elementTo);
            }

            if (this.status.HasValue)
            {
                var elementStatus = new WbxmlNode(2567);
                elementStatus.Text = this.status.Value.ToString(CultureInfo.InvariantCulture);
                root.Add(elementStatus);
            }

            // The count is written as given and is not derived from the recipients list, so it can
            // differ from the number of recipient children.
            if (this.recipientCount.HasValue)
            {
                var elementRecipientCount = new WbxmlNode(2578);
                elementRecipientCount.Text = this.recipientCount.Value.ToString(CultureInfo.InvariantCulture);
                root.Add(elementRecipientCount);
            }

            if (this.recipients != null)
            {
                foreach (ResolvedRecipient recipient in this.recipients)
                {
                    root.Add(recipient.XSerialize());
                }
            }

            return root;
        }

        #endregion
    }

    /*!
     * @brief 解決された受信者
     */
    internal sealed class ResolvedRecipient
    {
        #region フィールド

        internal byte? type;
        internal string displayName;
        internal string emailAddress;
        internal RecipientAvailability availability;
        internal RecipientCertificates certificates;
        internal RecipientPicture picture;

        #endregion

        #region メソッド

        public WbxmlNode XSerialize()
        {
            // The three nested parts are built by their own classes and nested under this tag 2569
            // node. A recipient with only an email address set yields a single tag 2571 child.
            var root = new WbxmlNode(2569);

            if (this.type.HasValue)
            {
                var elementType = new WbxmlNode(2568);
                // type is a byte, so its text ranges from "0" to "255".
                elementType.Text = this.type.Value.ToString(CultureInfo.InvariantCulture);
                root.Add(elementType);
            }

            if (this.displayName != null)
            {
                var elementDisplayName = new WbxmlNode(2570);
                elementDisplayName.Text = this.displayName;
                root.Add(elementDisplayName);
            }

            if (this.emailAddress != null)
            {
                var elementEmailAddress = new WbxmlNode(2571);
                elementEmailAddress.Text = this.emailAddress;
                root.Add(elementEmailAddress);
            }

            if (this.availability != null)
            {
                // Availability, certificate and picture tags are chosen inside their own classes,
                // so a change to those elements belongs there.
                root.Add(this.availability.XSerialize());
            }

            if (this.certificates != null)
            {
                root.Add(this.certificates.XSerialize());
            }

            if (this.picture != null)
            {
                root.Add(this.picture.XSerialize());
            }

            return root;
        }

        #endregion
    }

    /*!
     * @brief 受信者の空き時間情報
     */
    internal sealed class RecipientAvailability
    {
        #region フィールド

        internal uint? status;
        internal string mergedFreeBusy;

        #endregion

        #region メソッド

        public WbxmlNode XSerialize()
        {
            // This is the same tag 2582 that the request side reads as availability options. Here
            // it wraps the status and the merged free/busy string.
            var root = new WbxmlNode(2582);

            if (this.status.HasValue)
            {
                var elementStatus = new WbxmlNode(2567);
                elementStatus.Text = this.status.Value.ToString(CultureInfo.InvariantCulture);
                root.Add(elementStatus);
            }

            if (this.mergedFreeBusy != null)
            {
                var elementMergedFreeBusy = new WbxmlNode(2585);
                // The merged free/busy text is copied as is, with no check on its length or
                // content.
                elementMergedFreeBusy.Text = this.mergedFreeBusy;
                root.Add(elementMergedFreeBusy);
            }

            return root;
        }

        #endregion
    }

    /*!
     * @brief 受信者の証明書情報
     */
    internal sealed class RecipientCertificates
    {
        #region フィールド

        internal uint? status;
        internal uint? certificateCount;
        internal uint? recipientCount;
        internal List<string> certificates;
        internal string miniCertificate;

        #endregion

        #region メソッド

        public WbxmlNode XSerialize()
        {
            // Certificates are emitted after the counts, one tag 2573 child per string in list
            // order. The counts are not checked against the list: certificateCount 2 with three
            // strings still emits three certificate children.
            var root = new WbxmlNode(2572);

            if (this.status.HasValue)
            {
                var elementStatus = new WbxmlNode(2567);
                elementStatus.Text = this.status.Value.ToString(CultureInfo.InvariantCulture);
                root.Add(elementStatus);
            }

            if (this.certificateCount.HasValue)
            {
                var elementCertificateCount = new WbxmlNode(2581);
                elementCertificateCount.Text = this.certificateCount.Value.ToString(CultureInfo.InvariantCulture);
                root.Add(elementCertificateCount);
            }

            if (this.recipientCount.HasValue)
            {
                var elementRecipientCount = new WbxmlNode(2578);
                elementRecipientCount.Text = this.recipientCount.Value.ToString(CultureInfo.InvariantCulture);
                root.Add(elementRecipientCount);
            }

            if (this.certificates != null)
            {
                foreach (string certificate in this.certificates)
                {
                    var elementCertificate = new WbxmlNode(2573);
                    elementCertificate.Text = certificate;
                    root.Add(elementCertificate);
                }
            }

            if (this.miniCertificate != null)
            {
                var elementMiniCertificate = new WbxmlNode(2574);
                elementMiniCertificate.Text = this.miniCertificate;
                root.Add(elementMiniCertificate);
            }

            return root;
        }

        #endregion
    }

    /*!
     * @brief 受信者の写真情報
     */
    internal sealed class RecipientPicture
    {
        #region フィールド

        internal uint? status;

        #endregion

        #region メソッド

        public WbxmlNode XSerialize()
        {
            // A picture result can carry only a status. With no status set, it is an empty tag
            // 2586 element.
            var root = new WbxmlNode(2586);

            if (this.status.HasValue)
            {
                var elementStatus = new WbxmlNode(2567);
                elementStatus.Text = this.status.Value.ToString(CultureInfo.InvariantCulture);
                root.Add(elementStatus);
            }

            return root;
        }

        #endregion
    }

    /*!
     * @brief ResolveRecipients 要求
     */
    internal sealed class ResolveRecipientsRequest
    {
        #region フィールド

        internal List<string> to;
        internal ResolveRecipientsOptions options;

        #endregion

        #region メソッド

        internal ResolveRecipientsRequest(WbxmlNode node)
        {
            foreach (WbxmlNode child in node.Children)
            {
                switch (child.Tag)
                {
                    case 2576:
                        // The list is created lazily, so to stays null when the request names
                        // nobody. Every tag 2576 child adds an entry, including duplicates and
                        // null texts.
                        if (this.to == null)
                        {
                            this.to = new List<string>();
                        }

                        this.to.Add(child.Text);
                        break;
                    case 2575:
                        // A second options child replaces the first.
                        this.options = new ResolveRecipientsOptions(child);
                        break;
                    default:
                        break;
                }
            }
        }

        #endregion
    }

    /*!
     * @brief ResolveRecipients 要求のオプション
     */
    internal sealed class ResolveRecipientsOptions
    {
        #region フィールド

        internal uint? certificateRetrieval;
        internal uint? maxCertificates;
        internal uint? maxAmbiguousRecipients;
        internal AvailabilityOptions availability;
        internal PictureOptions picture;

        #endregion

        #region メソッド

        internal ResolveRecipientsOptions(WbxmlNode node)
        {
            // Numeric options go through uint.Parse, so text such as "ten" or "-1" throws and
            // stops the parse. An element with no text leaves the option null.
            foreach (WbxmlNode child in node.Children)
            {
                switch (child.Tag)
                {
                    case 2577:
                        this.certificateRetrieval = child.Text != null ? uint.Parse(child.Text) : null;
                        break;
                    case 2579:
                        this.maxCertificates = child.Text != null ? uint.Parse(child.Text) : null;
                        break;
                    case 2580:
                        this.maxAmbiguousRecipients = child.Text != null ? uint.Parse(child.Text) : null;
                        break;
                    // Tags 2582 and 2586 appear here as nested option nodes, each parsed by its
                    // own class. The response side emits these same tags for availability and
                    // picture.
                    case 2582:
                        this.availability = new AvailabilityOptions(child);
                        break;
                    case 2586:
                        this.picture = new PictureOptions(child);
                        break;
                    default:
                        break;
                }
            }
        }

        #endregion
    }

    /*!
     * @brief 空き時間情報の要求オプション
     */
    internal sealed class AvailabilityOptions
    {
        #region フィールド

        internal string startTime;
        internal string endTime;

        #endregion

        #region メソッド

        internal AvailabilityOptions(WbxmlNode node)
        {
            foreach (WbxmlNode child in node.Children)
            {
                switch (child.Tag)
                {
                    // Start and end times stay raw strings. No date parsing or order check happens
                    // here.
                    case 2583:
                        this.startTime = child.Text;
                        break;
                    case 2584:
                        this.endTime = child.Text;
                        break;
                    default:
                        break;
                }
            }
        }

        #endregion
    }

    /*!
     * @brief 写真の要求オプション
     */
    internal sealed class PictureOptions
    {
        #region フィールド

        internal uint? maxSize;
        internal uint? maxPictures;

        #endregion

        #region メソッド

        internal PictureOptions(WbxmlNode node)
        {
            foreach (WbxmlNode child in node.Children)
            {
                // Tags not listed here are ignored. A repeated listed tag overwrites the value, so
                // the last one wins.
                switch (child.Tag)
                {
                    case 2587:
                        // maxSize and maxPictures are stored as given, with no range check.
                        this.maxSize = child.Text != null ? uint.Parse(child.Text) : null;
                        break;
                    case 2589:
                        this.maxPictures = child.Text != null ? uint.Parse(child.Text) : null;
                        break;
                    default:
                        break;
                }
            }
        }

        #endregion
    }
}
