using System;
using System.Text.RegularExpressions;
using Shared.Common.Utilities.Interfaces;

namespace Shared.Common.Utilities
{
    public class UserHelper : IUserHelper
    {
        /// <summary>
        /// The current user name, where it stands as a path segment, becomes %USERNAME%. Example:
        /// C:\Users\bob\a.txt becomes C:\Users\%USERNAME%\a.txt for user bob. Null stays null.
        /// </summary>
        public string RemoveUserName(string text)
        {
            if (text == null)
                return null;

            return Regex.Replace(text, @"(?<=[\\/])" + Regex.Escape(Environment.UserName) + @"(?=[\\/]|$)", "%USERNAME%",
                RegexOptions.IgnoreCase | RegexOptions.Multiline);
        }
    }
}
