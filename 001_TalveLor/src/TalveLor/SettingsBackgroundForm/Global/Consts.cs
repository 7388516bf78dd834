namespace TalveLor.SettingsBackgroundForm.Global
{
    /// <summary>
    /// The SQL of the dir-path store (SqliteDatabaseUtil) and its parameter names.
    /// </summary>
    internal static class Consts
    {
        /// <summary>
        /// MAX gives NULL on an empty table, so the reader of this scalar has to handle DBNull.
        /// </summary>
        internal const string INSERT_DIRPATH__GET_MAXID = "SELECT MAX(FID) FROM TBJPDIR";
        internal const string INSERT_DIRPATH__INSERT_ROW1 = "INSERT INTO TBJPDIR(FPATH, COMPILEPF, FID) VALUES(@FPATH, @COMPILEPF, @FID)";
        internal const string INSERT_DIRPATH__INSERT_ROW1__TBJPDIR__FPATH = "@FPATH";
        internal const string INSERT_DIRPATH__INSERT_ROW1__TBDIRCOMPILEPF__COMPILEPF = "@COMPILEPF";
        /// <summary>
        /// Parameter names keep the @ prefix and must match the placeholders in
        /// INSERT_DIRPATH__INSERT_ROW1.
        /// </summary>
        internal const string INSERT_DIRPATH__INSERT_ROW1__TBJPDIR__FID = "@FID";
        internal const string GET_DIRPATHS_BY_COMPILEPF = "SELECT FPATH, FID FROM TBJPDIR WHERE COMPILEPF = @COMPILEPF";
    }
}
