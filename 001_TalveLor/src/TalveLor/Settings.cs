/*
 * Models the Settings command in both directions. On input, the settings request routes its
 * out-of-office, device-information and user-information children to their classes. The
 * out-of-office and user classes read a get element holding a body type, and the device class
 * reads a set element of device strings. On output, XSerialize nests a get result under both user
 * information and out-of-office, adding a child only for fields that are set. Unknown tags are
 * skipped, and a repeated tag keeps only its last value.
 */
using System.Collections.Generic;
using System.Globalization;
using TalveLor.SystemInformation;

namespace TalveLor
{
    /*!
     * @brief Settings 応答
     */
    internal sealed class SettingsResponse
    {
        #region フィールド

        internal uint? status;
        internal DeviceInformationResponse deviceInformation;
        internal UserInformationResponse userInformation;
        internal OofResponse oof;

        #endregion

        #region メソッド

        public WbxmlNode XSerialize()
        {
            // Children follow a fixed order: status, device information, user information,
            // out-of-office. For example, status 1 with device-information status 1 gives 4613
            // holding 4614 "1" and 4630, which in turn holds 4614 "1".
            var root = new WbxmlNode(4613);

            if (this.status.HasValue)
            {
                // Tag 4614 serves as the status element at this level and inside the device, user
                // and out-of-office parts alike.
                var elementStatus = new WbxmlNode(4614);
                elementStatus.Text = this.status.Value.ToString(CultureInfo.InvariantCulture);
                root.Add(elementStatus);
            }

            if (this.deviceInformation != null)
            {
                root.Add(this.deviceInformation.XSerialize());
            }

            if (this.userInformation != null)
            {
                root.Add(this.userInformation.XSerialize());
            }

            if (this.oof != null)
            {
                root.Add(this.oof.XSerialize());
            }

            return root;
        }

        #endregion
    }

    /*!
     * @brief Settings 応答の端末情報
     */
    internal sealed class DeviceInformationResponse
    {
        #region フィールド

        internal uint? status;

        #endregion

        #region メソッド

        public WbxmlNode XSerialize()
        {
            // A device-information result carries only a status. With none set, it is an empty tag
            // 4630 element.
            var root = new WbxmlNode(4630);

            if (this.status.HasValue)
            {
                var elementStatus = new WbxmlNode(4614);
                elementStatus.Text = this.status.Value.ToString(CultureInfo.InvariantCulture);
                root.Add(elementStatus);
            }

            return root;
        }

        #endregion
    }

    /*!
     * @brief Settings 応答のユーザー情報
     */
    internal sealed class UserInformationResponse
    {
        #region フィールド

        internal uint? status;
        internal SettingsGetResponse get;

        #endregion

        #region メソッド

        public WbxmlNode XSerialize()
        {
            // Tag 4637 matches the user-information child that the request side reads, so the
            // response mirrors the request's structure.
            var root = new WbxmlNode(4637);

            if (this.status.HasValue)
            {
                var elementStatus = new WbxmlNode(4614);
                elementStatus.Text = this.status.Value.ToString(CultureInfo.InvariantCulture);
                root.Add(elementStatus);
            }

            // Both user information and out-of-office reuse SettingsGetResponse. Its tag 4615
            // element carries whichever addresses or out-of-office fields the caller filled.
            if (this.get != null)
            {
                root.Add(this.get.XSerialize());
            }

            return root;
        }

        #endregion
    }

    /*!
     * @brief Settings 応答の不在設定
     */
    internal sealed class OofResponse
    {
        #region フィールド

        internal uint? status;
        internal SettingsGetResponse get;

        #endregion

        #region メソッド

        public WbxmlNode XSerialize()
        {
            // Out-of-office uses tag 4617, the same tag the request side reads for its
            // out-of-office child.
            var root = new WbxmlNode(4617);

            if (this.status.HasValue)
            {
                var elementStatus = new WbxmlNode(4614);
                elementStatus.Text = this.status.Value.ToString(CultureInfo.InvariantCulture);
                root.Add(elementStatus);
            }

            if (this.get != null)
            {
                root.Add(this.get.XSerialize());
            }

            return root;
        }

        #endregion
    }

    /*!
     * @brief Settings 応答の取得結果
     */
    internal sealed class SettingsGetResponse
    {
        #region フィールド

        internal EmailAddressesResponse emailAddresses;
        internal AccountsResponse accounts;
        internal uint? oofState;
        internal string startTime;
        internal string endTime;
        internal List<OofMessageResponse> oofMessages;

        #endregion

        #region メソッド

        public WbxmlNode XSerialize()
        {
            // All fields are optional. A get result with nothing set is an empty tag 4615 element.
            var root = new WbxmlNode(4615);

            if (this.emailAddresses != null)
            {
                // Email addresses come first, then accounts, so a user-information result lists
                // addresses before account data.
                root.Add(this.emailAddresses.XSerialize());
            }

            if (this.accounts != null)
            {
                // Accounts and each out-of-office message are converted through ToNode rather than
                // XSerialize, and the result is added as built.
                root.Add(this.accounts.ToNode());
            }

            if (this.oofState.HasValue)
            {
                // oofState is written as a plain decimal, so 2 becomes "2".
                var elementOofState = new WbxmlNode(4618);
                elementOofState.Text = this.oofState.Value.ToString(CultureInfo.InvariantCulture);
                root.Add(elementOofState);
            }

            if (this.startTime != null)
            {
                // Start and end times are passed through as raw strings, with no date parsing or
                // order check.
                var elementStartTime = new WbxmlNode(4619);
                elementStartTime.Text = this.startTime;
                root.Add(elementStartTime);
            }

            if (this.endTime != null)
            {
                var elementEndTime = new WbxmlNode(4620);
                elementEndTime.Text = this.endTime;
                root.Add(elementEndTime);
            }

            if (this.oofMessages != null)
            {
                // Each message becomes its own child in list order. The list must hold only
                // non-null messages, because ToNode is called on each.
                foreach (OofMessageResponse oofMessage in this.oofMessages)
                {
                    root.Add(oofMessage.ToNode());
                }
            }

            return root;
        }

        #endregion
    }

    /*!
     * @brief Settings 応答のメールアドレス一覧
     */
    internal sealed class EmailAddressesResponse
    {
        #region フィールド

        internal string smtpAddress;
        internal string primarySmtpAddress;

        #endregion

        #region メソッド

        public WbxmlNode XSerialize()
        {
            var root = new WbxmlNode(4638);

            // The two addresses are independent, so a primary address can be sent without a plain
            // SMTP address.
            if (this.smtpAddress != null)
            {
                var elementSmtpAddress = new WbxmlNode(4639);
                elementSmtpAddress.Text = this.smtpAddress;
                root.Add(elementSmtpAddress);
            }

            if (this.primarySmtpAddress != null)
            {
                var elementPrimarySmtpAddress = new WbxmlNode(4643);
                elementPrimarySmtpAddress.Text = this.primarySmtpAddress;
                root.Add(elementPrimarySmtpAddress);
            }

            return root;
        }

        #endregion
    }

    /*!
     * @brief 不在メッセージの適用先 (組織内)
     */
    internal sealed class AppliesToInternalResponse
    {
        #region メソッド

        public WbxmlNode XSerialize()
        {
            // Returns an element with no content. The three applies-to classes differ only in
            // their tag: 4622, 4623 or 4624.
            return new WbxmlNode(4622);
        }

        #endregion
    }

    /*!
     * @brief 不在メッセージの適用先 (既知の外部)
     */
    internal sealed class AppliesToExternalKnownResponse
    {
        #region メソッド

        public WbxmlNode XSerialize()
        {
            return new WbxmlNode(4623);
        }

        #endregion
    }

    /*!
     * @brief 不在メッセージの適用先 (未知の外部)
     */
    internal sealed class AppliesToExternalUnknownResponse
    {
        #region メソッド

        public WbxmlNode XSerialize()
        {
            return new WbxmlNode(4624);
        }

        #endregion
    }

    /*!
     * @brief Settings 要求
     */
    internal sealed class SettingsRequest
    {
        #region フィールド

        internal UserInformationRequest userInformation;
        internal OofRequest oof;
        internal DeviceInformationRequest deviceInformation;

        #endregion

        #region メソッド

        internal SettingsRequest(WbxmlNode node)
        {
            foreach (WbxmlNode child in node.Children)
            {
                // Each recognised child builds its part and the others stay null, so callers must
                // check all three for null before use.
                switch (child.Tag)
                {
                    case 4617:
                        this.oof = new OofRequest(child);
                        break;
                    case 4630:
                        this.deviceInformation = new DeviceInformationRequest(child);
                        break;
                    case 4637:
                        // The order of children does not matter, because each tag is matched
                        // wherever it appears.
                        this.userInformation = new UserInformationRequest(child);
                        break;
                    default:
                        break;
                }
            }
        }

        #endregion
    }

    /*!
     * @brief Settings 要求のユーザー情報
     */
    internal sealed class UserInformationRequest
    {
        #region フィールド

        internal SettingsGetRequest get;

        #endregion

        #region メソッド

        internal UserInformationRequest(WbxmlNode node)
        {
            foreach (WbxmlNode child in node.Children)
            {
                if (child.Tag == 4615)
                {
                    this.get = new SettingsGetRequest(child);
                }
            }
        }

        #endregion
    }

    /*!
     * @brief Settings 要求の不在設定
     */
    internal sealed class OofRequest
    {
        #region フィールド

        internal SettingsGetRequest get;

        #endregion

        #region メソッド

        internal OofRequest(WbxmlNode node)
        {
            foreach (WbxmlNode child in node.Children)
            {
                // UserInformationRequest and OofRequest both read the same tag 4615 get child and
                // parse it with SettingsGetRequest.
                if (child.Tag == 4615)
                {
                    this.get = new SettingsGetRequest(child);
                }
            }
        }

        #endregion
    }

    /*!
     * @brief Settings 要求の取得指定
     */
    internal sealed class SettingsGetRequest
    {
        #region フィールド

        internal string bodyType;

        #endregion

        #region メソッド

        internal SettingsGetRequest(WbxmlNode node)
        {
            foreach (WbxmlNode child in node.Children)
            {
                // Only the body type is read from the get element. It stays null when tag 4627 is
                // missing.
                if (child.Tag == 4627)
                {
                    this.bodyType = child.Text;
                }
            }
        }

        #endregion
    }

    /*!
     * @brief Settings 要求の端末情報
     */
    internal sealed class DeviceInformationRequest
    {
        #region フィールド

        internal DeviceInformationSet set;

        #endregion

        #region メソッド

        internal DeviceInformationRequest(WbxmlNode node)
        {
            foreach (WbxmlNode child in node.Children)
            {
                // Only the tag 4616 child is read. Without it, set stays null.
                if (child.Tag == 4616)
                {
                    this.set = new DeviceInformationSet(child);
                }
            }
        }

        #endregion
    }

    /*!
     * @brief 端末から通知された端末情報
     */
    internal sealed class DeviceInformationSet
    {
        #region フィールド

        internal string model;
        internal string imei;
        internal string friendlyName;
        internal string os;
        internal string osLanguage;
        internal string userAgent;
        internal uint? enableOutboundSms;
        internal string mobileOperator;

        #endregion

        #region メソッド

        internal DeviceInformationSet(WbxmlNode node)
        {
            foreach (WbxmlNode child in node.Children)
            {
                // Tags 4631 to 4635 and 4640 to 4642 map to fields one for one. Tags 4636 to 4639
                // fall to the default case and are skipped. Every value except enableOutboundSms
                // stays a raw string.
                switch (child.Tag)
                {
                    case 4631:
                        this.model = child.Text;
                        break;
                    case 4632:
                        this.imei = child.Text;
                        break;
                    case 4633:
                        this.friendlyName = child.Text;
                        break;
                    case 4634:
                        this.os = child.Text;
                        break;
                    case 4635:
                        this.osLanguage = child.Text;
                        break;
                    case 4640:
                        this.userAgent = child.Text;
                        break;
                    case 4641:
                        // Text such as "yes" or "-1" makes uint.Parse throw, which aborts the
                        // whole settings request. An element with no text leaves the value null.
                        this.enableOutboundSms = child.Text != null ? uint.Parse(child.Text) : null;
                        break;
                    case 4642:
                        this.mobileOperator = child.Text;
                        break;
                    default:
                        break;
                }
            }
        }

        #endregion
    }
}
