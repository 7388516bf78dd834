/*
 * Models the Search command. The request is parsed top-down: the outer request looks for a tag
 * 3847 store node, which yields a store name, a query object and an options object holding a range
 * string. The response is built the other way, nesting status, a body, and a store with its own
 * status, result, range and total. Each XSerialize call adds only the fields that are set. The
 * query reads nothing from its node, and the result always serializes to an empty element, so
 * neither carries data.
 */
using System.Globalization;

namespace TalveLor
{
    /*!
     * @brief Search 応答
     */
    internal sealed class SearchResponse
    {
        #region フィールド

        internal uint? status;
        internal SearchResponseBody response;

        #endregion

        #region メソッド

        public WbxmlNode XSerialize()
        {
            // Tag 3852 is used for status both here and in the store response, so the same tag
            // marks the overall status and the per-store status.
            var root = new WbxmlNode(3845);

            if (this.status.HasValue)
            {
                var elementStatus = new WbxmlNode(3852);
                elementStatus.Text = this.status.Value.ToString(CultureInfo.InvariantCulture);
                root.Add(elementStatus);
            }

            if (this.response != null)
            {
                root.Add(this.response.XSerialize());
            }

            return root;
        }

        #endregion
    }

    /*!
     * @brief Search 応答の本体
     */
    internal sealed class SearchResponseBody
    {
        #region フィールド

        internal SearchStoreResponse store;

        #endregion

        #region メソッド

        public WbxmlNode XSerialize()
        {
            // With no store set, the body is an empty tag 3853 element.
            var root = new WbxmlNode(3853);

            if (this.store != null)
            {
                root.Add(this.store.XSerialize());
            }

            return root;
        }

        #endregion
    }

    /*!
     * @brief Search 応答の検索対象ストア
     */
    internal sealed class SearchStoreResponse
    {
        #region フィールド

        internal uint? status;
        internal SearchResult result;
        internal string range;
        internal uint? total;

        #endregion

        #region メソッド

        public WbxmlNode XSerialize()
        {
            // Child order is fixed: status, result, range, total. For example, status 1, range
            // "0-9" and total 42 give 3852 "1", 3851 "0-9" and 3856 "42" under the 3847 node.
            var root = new WbxmlNode(3847);

            if (this.status.HasValue)
            {
                var elementStatus = new WbxmlNode(3852);
                elementStatus.Text = this.status.Value.ToString(CultureInfo.InvariantCulture);
                root.Add(elementStatus);
            }

            if (this.result != null)
            {
                root.Add(this.result.XSerialize());
            }

            // The range is copied back as a raw string. It is not checked against the total or
            // against the range in the request.
            if (this.range != null)
            {
                var elementRange = new WbxmlNode(3851);
                elementRange.Text = this.range;
                root.Add(elementRange);
            }

            if (this.total.HasValue)
            {
                var elementTotal = new WbxmlNode(3856);
                elementTotal.Text = this.total.Value.ToString(CultureInfo.InvariantCulture);
                root.Add(elementTotal);
            }

            return root;
        }

        #endregion
    }

    /*!
     * @brief Search 応答の検索結果
     */
    internal sealed class SearchResult
    {
        #region メソッド

        public WbxmlNode XSerialize()
        {
            return new WbxmlNode(3854);
        }

        #endregion
    }

    /*!
     * @brief Search 要求
     */
    internal sealed class SearchRequest
    {
        #region フィールド

        internal SearchStoreRequest store;

        #endregion

        #region メソッド

        internal SearchRequest(WbxmlNode node)
        {
            foreach (WbxmlNode child in node.Children)
            {
                // If several tag 3847 children appear, only the last is kept. With none, store
                // stays null.
                if (child.Tag == 3847)
                {
                    this.store = new SearchStoreRequest(child);
                }
            }
        }

        #endregion
    }

    /*!
     * @brief Search 要求の検索対象ストア
     */
    internal sealed class SearchStoreRequest
    {
        #region フィールド

        internal string name;
        internal SearchQuery query;
        internal SearchOptions options;

        #endregion

        #region メソッド

        internal SearchStoreRequest(WbxmlNode node)
        {
            foreach (WbxmlNode child in node.Children)
            {
                // Nested query and options nodes are handed to their own classes. A repeated tag
                // replaces the earlier object.
                switch (child.Tag)
                {
                    case 3848:
                        this.name = child.Text;
                        break;
                    case 3849:
                        this.query = new SearchQuery(child);
                        break;
                    case 3850:
                        this.options = new SearchOptions(child);
                        break;
                    default:
                        break;
                }
            }
        }

        #endregion
    }

    /*!
     * @brief Search 要求の検索条件
     */
    internal sealed class SearchQuery
    {
        #region メソッド

        internal SearchQuery(WbxmlNode node)
        {
        }

        #endregion
    }

    /*!
     * @brief Search 要求のオプション
     */
    internal sealed class SearchOptions
    {
        #region フィールド

        internal string range;

        #endregion

        #region メソッド

        internal SearchOptions(WbxmlNode node)
        {
            foreach (WbxmlNode child in node.Children)
            {
                // range stays null when no tag 3851 child exists, and takes the last one when
                // several do.
                if (child.Tag == 3851)
                {
                    this.range = child.Text;
                }
            }
        }

        #endregion
    }
}
