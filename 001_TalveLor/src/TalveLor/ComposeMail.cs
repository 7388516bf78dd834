/*
 * Turns a SendMail result into a node tree. The root has tag 5381 and gets a tag 5394 status child
 * only when a status is set. The request type takes a node but keeps nothing from it.
 */
using System.Globalization;

namespace TalveLor
{
    /*!
     * @brief SendMail 応答
     */
    internal sealed class SendMailResponse
    {
        #region フィールド

        internal uint? status;

        #endregion

        #region メソッド

        public WbxmlNode XSerialize()
        {
            var root = new WbxmlNode(5381);

            if (this.status.HasValue)
            {
                var elementStatus = new WbxmlNode(5394);
                elementStatus.Text = this.status.Value.ToString(CultureInfo.InvariantCulture);
                root.Add(elementStatus);
            }

            return root;
        }

        #endregion
    }

    /*!
     * @brief 内容を読み取らない要求
     */
    internal sealed class SendMailRequest
    {
        #region メソッド

        internal SendMailRequest(WbxmlNode node)
        {
        }

        #endregion
    }
}
