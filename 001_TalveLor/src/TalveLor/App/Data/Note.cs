namespace TalveLor.App.Data
{
    /*!
     * @brief 標注データ構造体
     */
    internal sealed class Note
    {
        internal string Title;
        internal string Uri;
        /// <summary>
        /// A byte, so the range is 0 to 255; null when unset.
        /// </summary>
        internal byte? Progress;
        internal byte? Date;
    }
}
