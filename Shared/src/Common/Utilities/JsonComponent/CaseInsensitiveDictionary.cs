using System;
using System.Collections.Generic;

namespace Shared.Common.Utilities.JsonComponent
{
    /// <summary>
    /// Keys compare with OrdinalIgnoreCase, so "BundleServerUrl" finds "bundleServerUrl". Adding
    /// both keys throws.
    /// </summary>
    public class CaseInsensitiveDictionary<T> : Dictionary<string, T>
    {
        public CaseInsensitiveDictionary() : base(StringComparer.OrdinalIgnoreCase)
        {
        }
    }
}
