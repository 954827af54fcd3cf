// Stand-in for the WMI client of System.Management, which Mono does not implement. It answers
// "SELECT * FROM Class [WHERE prop = 'value']" from the repository file wmi.json beside the
// program: { "root\\namespace": { "Class": [ { "prop": value, ... } ] } }. It holds no handles, so
// disposing its objects releases nothing.
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace System.Management
{
    public class ManagementObjectSearcher : Component
    {
        private readonly string _scope;
        private readonly string _query;

        public ManagementObjectSearcher(string scope, string query)
        {
            _scope = scope;
            _query = query;
        }

        public ManagementObjectCollection Get()
        {
            var match = Regex.Match(_query, @"^\s*SELECT\s+\*\s+FROM\s+(\w+)(?:\s+WHERE\s+(\w+)\s*=\s*'([^']*)')?\s*$", RegexOptions.IgnoreCase);
            if (!match.Success)
                throw new ManagementException("Invalid query");

            var file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "wmi.json");
            var repository = File.Exists(file)
                ? JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, List<Dictionary<string, object>>>>>(File.ReadAllText(file))
                : new Dictionary<string, Dictionary<string, List<Dictionary<string, object>>>>();

            // "\\machine\root\x" names the namespace root\x on that machine.
            var wmiNamespace = Regex.Replace(_scope, @"^\\\\[^\\]+\\", "");
            var classes = repository.FirstOrDefault(entry => string.Equals(entry.Key, wmiNamespace, StringComparison.OrdinalIgnoreCase)).Value;
            if (classes == null)
                throw new ManagementException("Invalid namespace");

            // A class missing from the namespace gives an empty collection here, whereas WMI fails
            // with ManagementException for an invalid class.
            var instances = classes.FirstOrDefault(entry => string.Equals(entry.Key, match.Groups[1].Value, StringComparison.OrdinalIgnoreCase)).Value
                            ?? new List<Dictionary<string, object>>();

            return new ManagementObjectCollection(instances
                .Select(properties => new ManagementBaseObject(properties))
                .Where(instance => !match.Groups[2].Success ||
                                   string.Equals(instance[match.Groups[2].Value]?.ToString(), match.Groups[3].Value, StringComparison.OrdinalIgnoreCase))
                .ToList());
        }
    }

    public class ManagementObjectCollection : IEnumerable<ManagementBaseObject>, IDisposable
    {
        private readonly List<ManagementBaseObject> _objects;

        internal ManagementObjectCollection(List<ManagementBaseObject> objects)
        {
            _objects = objects;
        }

        public int Count => _objects.Count;

        public IEnumerator<ManagementBaseObject> GetEnumerator() => _objects.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// Reading a property the instance lacks does not throw here, unlike System.Management, which
    /// throws ManagementException.
    /// </summary>
    public class ManagementBaseObject : Component
    {
        private readonly Dictionary<string, object> _properties;

        internal ManagementBaseObject(Dictionary<string, object> properties)
        {
            _properties = new Dictionary<string, object>(properties, StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// A property that the instance lacks reads as null.
        /// </summary>
        public object this[string propertyName] => _properties.TryGetValue(propertyName, out var value) ? value : null;
    }

    public class ManagementException : Exception
    {
        public ManagementException(string message) : base(message)
        {
        }
    }
}
