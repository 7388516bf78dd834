/*
 * Reads a MeetingResponse request node into plain fields. The outer request scans its children for
 * tag 2057 and hands that child to the item class. The item class picks out the user response and
 * the collection, request, long and instance ids by tag. Unknown tags are skipped, and any field
 * whose tag is absent stays null.
 */
namespace TalveLor
{
    /*!
     * @brief MeetingResponse 要求
     */
    internal sealed class MeetingResponseRequest
    {
        #region フィールド

        internal MeetingResponseRequestItem request;

        #endregion

        #region メソッド

        internal MeetingResponseRequest(WbxmlNode node)
        {
            foreach (WbxmlNode child in node.Children)
            {
                // If several tag 2057 children appear, each one is parsed and only the last is
                // kept.
                if (child.Tag == 2057)
                {
                    this.request = new MeetingResponseRequestItem(child);
                }
            }
        }

        #endregion
    }

    /*!
     * @brief MeetingResponse 要求の個々の会議出欠回答
     */
    internal sealed class MeetingResponseRequestItem
    {
        #region フィールド

        internal uint? userResponse;
        internal string collectionId;
        internal string requestId;
        internal string longId;
        internal string instanceId;

        #endregion

        #region メソッド

        internal MeetingResponseRequestItem(WbxmlNode node)
        {
            foreach (WbxmlNode child in node.Children)
            {
                switch (child.Tag)
                {
                    case 2060:
                        // An element with no text leaves the value null. Text that is not a plain
                        // unsigned number, such as "-1" or "abc", makes uint.Parse throw and ends
                        // the whole parse.
                        this.userResponse = child.Text != null ? uint.Parse(child.Text) : null;
                        break;
                    case 2054:
                        this.collectionId = child.Text;
                        break;
                    case 2056:
                        this.requestId = child.Text;
                        break;
                    case 3864:
                        this.longId = child.Text;
                        break;
                    case 2062:
                        this.instanceId = child.Text;
                        break;
                    default:
                        break;
                }
            }
        }

        #endregion
    }
}
