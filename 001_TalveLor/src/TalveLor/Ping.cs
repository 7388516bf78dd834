/*
 * Maps the Ping command between node trees and fields. Incoming request nodes are read top-down:
 * the request picks out the heartbeat interval and a folder list. The folder list builds one
 * folder object per tag 3338 child, each holding an id and a class. Outgoing responses work the
 * other way: each XSerialize call builds a node and adds only the fields that are set, and the
 * folder list serializes itself. Unknown child tags are ignored on input.
 */
using System.Collections.Generic;
using System.Globalization;

namespace TalveLor
{
    /*!
     * @brief Ping 応答
     */
    internal sealed class PingResponse
    {
        #region フィールド

        internal byte? status;
        internal uint? heartbeatInterval;
        internal PingFoldersResponse folders;
        internal uint? maxFolders;

        #endregion

        #region メソッド

        public WbxmlNode XSerialize()
        {
            // Children are added in a fixed order: status, heartbeat interval, folders, max
            // folders. A response with only status 1 and max folders 5 yields a tag 3333 root
            // holding a 3335 child "1" and a 3341 child "5".
            var root = new WbxmlNode(3333);

            if (this.status.HasValue)
            {
                var elementStatus = new WbxmlNode(3335);
                elementStatus.Text = this.status.Value.ToString(CultureInfo.InvariantCulture);
                root.Add(elementStatus);
            }

            if (this.heartbeatInterval.HasValue)
            {
                var elementHeartbeatInterval = new WbxmlNode(3336);
                elementHeartbeatInterval.Text = this.heartbeatInterval.Value.ToString(CultureInfo.InvariantCulture);
                root.Add(elementHeartbeatInterval);
            }

            if (this.folders != null)
            {
                root.Add(this.folders.XSerialize());
            }

            if (this.maxFolders.HasValue)
            {
                var elementMaxFolders = new WbxmlNode(3341);
                elementMaxFolders.Text = this.maxFolders.Value.ToString(CultureInfo.InvariantCulture);
                root.Add(elementMaxFolders);
            }

            return root;
        }

        #endregion
    }

    /*!
     * @brief Ping 応答のフォルダ一覧
     */
    internal sealed class PingFoldersResponse
    {
        #region フィールド

        internal List<string> folders;

        #endregion

        #region メソッド

        public WbxmlNode XSerialize()
        {
            var root = new WbxmlNode(3337);

            // A null list still produces an empty tag 3337 element. Each string, even a null one,
            // becomes its own 3338 child, in list order.
            if (this.folders != null)
            {
                foreach (string folder in this.folders)
                {
                    var elementFolder = new WbxmlNode(3338);
                    elementFolder.Text = folder;
                    root.Add(elementFolder);
                }
            }

            return root;
        }

        #endregion
    }

    /*!
     * @brief Ping 要求
     */
    internal sealed class PingRequest
    {
        #region フィールド

        internal uint? heartbeatInterval;
        internal PingFoldersRequest folders;

        #endregion

        #region メソッド

        internal PingRequest(WbxmlNode node)
        {
            foreach (WbxmlNode child in node.Children)
            {
                // A repeated tag overwrites the earlier value, so the last heartbeat interval or
                // folder list in the node wins.
                switch (child.Tag)
                {
                    case 3336:
                        // An element with no text leaves the interval null. Text such as "-5", or
                        // a value above 4294967295, makes uint.Parse throw, which aborts building
                        // the request.
                        this.heartbeatInterval = child.Text != null ? uint.Parse(child.Text) : null;
                        break;
                    case 3337:
                        this.folders = new PingFoldersRequest(child);
                        break;
                    default:
                        break;
                }
            }
        }

        #endregion
    }

    /*!
     * @brief Ping 要求のフォルダ一覧
     */
    internal sealed class PingFoldersRequest
    {
        #region フィールド

        internal List<PingFolder> folders;

        #endregion

        #region メソッド

        internal PingFoldersRequest(WbxmlNode node)
        {
            foreach (WbxmlNode child in node.Children)
            {
                if (child.Tag == 3338)
                {
                    // The list is created lazily, so it stays null rather than empty when no tag
                    // 3338 child exists.
                    if (this.folders == null)
                    {
                        this.folders = new List<PingFolder>();
                    }

                    this.folders.Add(new PingFolder(child));
                }
            }
        }

        #endregion
    }

    /*!
     * @brief Ping 要求の監視対象フォルダ
     */
    internal sealed class PingFolder
    {
        #region フィールド

        internal string id;
        internal string folderClass;

        #endregion

        #region メソッド

        internal PingFolder(WbxmlNode node)
        {
            foreach (WbxmlNode child in node.Children)
            {
                switch (child.Tag)
                {
                    case 3339:
                        this.id = child.Text;
                        break;
                    case 3340:
                        this.folderClass = child.Text;
                        break;
                    default:
                        break;
                }
            }
        }

        #endregion
    }
}
