using Newtonsoft.Json;

namespace Shared.Common.Utilities.JsonComponent
{
    /// <summary>
    /// Hands on to Newtonsoft.Json, which honours DataContract and DataMember names.
    /// </summary>
    public static class SimpleJson
    {
        public static T DeserializeObject<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }

        public static string SerializeDynamic(object value)
        {
            return JsonConvert.SerializeObject(value);
        }
    }
}
