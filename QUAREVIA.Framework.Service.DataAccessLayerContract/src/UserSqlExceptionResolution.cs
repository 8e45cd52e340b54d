using System;
using System.Text.RegularExpressions;

namespace QUAREVIA.Framework.Service.DataAccessLayerContract
{
    public class UserSqlException : Exception
    {
        public UserSqlException(string message)
            : base(message)
        {
        }
    }

    public static class UserSqlExceptionResolution
    {
        /*
         * From SqlException there is no way to determine
         * whether it is user exception (thrown with RAISERROR) or not.
         * 
         * In this case SqlException contains System.Data.SqlClient.SqlError
         * with Number for user message equals 50000. To get user message
         * we use SqlException.Message and retrieve description with regular
         * expression
         */
        private const string USER_ERROR_FORMAT = "Error - ([0-9]+); Level - ([0-9]+); State - ([0-9]+); Procedure - .*; Line - .*; Message: (.*)";
        private static readonly Regex _userErrorFormatRegex = new Regex(USER_ERROR_FORMAT);

        /// <summary>
        /// Returns a UserSqlException carrying only the message text when the error number is
        /// 50000, otherwise null. ex must not be null.
        /// </summary>
        public static Exception GetUserSqlException(Exception ex)
        {
            Match match = _userErrorFormatRegex.Match(ex.Message);
            // The regex allows only digits in group 1, so Parse can fail only when the number is
            // too large for an int.
            if ((match.Success) && (int.Parse(match.Groups[1].Value) == 50000))
            {
                return new UserSqlException(match.Groups[4].Value);
            }
            return null;
        }
    }
}
