using System;
using System.Collections.Generic;
using System.Linq;

namespace Shared.Common.Utilities
{
    public static class PathHelper
    {
        /// <summary>
        /// Expands environment variables in each entry. Null gives an empty list.
        /// </summary>
        public static List<string> ParseFilePaths(List<string> filePaths)
        {
            return filePaths?.Select(Environment.ExpandEnvironmentVariables).ToList() ?? new List<string>();
        }
    }
}
