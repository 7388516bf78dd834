/*
 * Builds the Sync response as a node tree. The top response adds status, limit and a collections
 * wrapper, and the wrapper adds one child per collection. Each collection adds its sync key, id,
 * status, a more-available marker, and its command and response parts. Every level emits only the
 * fields that are set, in a fixed order, and the marker has no content of its own.
 */
using System.Collections.Generic;
using System.Globalization;

namespace TalveLor
{
    /*!
     * @brief Sync 応答
     */
    internal sealed class SyncResponse
    {
        #region フィールド

        internal uint? status;
        internal uint? limit;
        internal SyncCollectionsResponse collections;

        #endregion

        #region メソッド

        public WbxmlNode XSerialize()
        {
            var root = new WbxmlNode(5);

            if (this.status.HasValue)
            {
                // Status uses tag 14 at both the top level and the collection level.
                var elementStatus = new WbxmlNode(14);
                elementStatus.Text = this.status.Value.ToString(CultureInfo.InvariantCulture);
                root.Add(elementStatus);
            }

            if (this.limit.HasValue)
            {
                var elementLimit = new WbxmlNode(37);
                elementLimit.Text = this.limit.Value.ToString(CultureInfo.InvariantCulture);
                root.Add(elementLimit);
            }

            if (this.collections != null)
            {
                root.Add(this.collections.XSerialize());
            }

            return root;
        }

        #endregion
    }

    /*!
     * @brief Sync 応答のコレクション一覧
     */
    internal sealed class SyncCollectionsResponse
    {
        #region フィールド

        internal List<SyncCollectionResponse> collections;

        #endregion

        #region メソッド

        public WbxmlNode XSerialize()
        {
            // A null or empty list still yields an empty tag 28 wrapper. Entries must be non-null,
            // since XSerialize is called on each one.
            var root = new WbxmlNode(28);

            if (this.collections != null)
            {
                foreach (SyncCollectionResponse collection in this.collections)
                {
                    root.Add(collection.XSerialize());
                }
            }

            return root;
        }

        #endregion
    }

    /*!
     * @brief Sync 応答のコレクション
     */
    internal sealed class SyncCollectionResponse
    {
        #region フィールド

        internal string syncKey;
        internal string collectionId;
        internal uint? status;
        internal SyncMoreAvailable moreAvailable;
        internal A.SyncCommands commands;
        internal A.SyncResponses responses;

        #endregion

        #region メソッド

        public WbxmlNode XSerialize()
        {
            var root = new WbxmlNode(15);

            // Child order is fixed: sync key, collection id, status, marker, commands, responses.
            // For example, key "1" for collection "5" with status 1 gives 15 holding 11 "1", 18
            // "5" and 14 "1".
            if (this.syncKey != null)
            {
                var elementSyncKey = new WbxmlNode(11);
                elementSyncKey.Text = this.syncKey;
                root.Add(elementSyncKey);
            }

            if (this.collectionId != null)
            {
                var elementCollectionId = new WbxmlNode(18);
                elementCollectionId.Text = this.collectionId;
                root.Add(elementCollectionId);
            }

            if (this.status.HasValue)
            {
                var elementStatus = new WbxmlNode(14);
                elementStatus.Text = this.status.Value.ToString(CultureInfo.InvariantCulture);
                root.Add(elementStatus);
            }

            // Presence alone carries the meaning: any non-null marker adds an empty tag 20
            // element.
            if (this.moreAvailable != null)
            {
                root.Add(this.moreAvailable.XSerialize());
            }

            if (this.commands != null)
            {
                // commands and responses are converted through ToNode rather than XSerialize.
                root.Add(this.commands.ToNode());
            }

            if (this.responses != null)
            {
                root.Add(this.responses.ToNode());
            }

            return root;
        }

        #endregion
    }

    /*!
     * @brief 未送信の変更が残っていることを示す要素
     */
    internal sealed class SyncMoreAvailable
    {
        #region メソッド

        public WbxmlNode XSerialize()
        {
            return new WbxmlNode(20);
        }

        #endregion
    }
}
