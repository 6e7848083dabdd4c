/*
 * A Json.NET write-only converter for Vector3. It serializes the vector normally and then puts a
 * "Keys" array first, listing which of x, y and z appeared.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace JsonDotNet.Extras.CustomConverters
{
    public class Vector3Converter : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var token = JToken.FromObject(value);

            // Anything that does not serialize to a JSON object is written unchanged.
            if (token.Type != JTokenType.Object)
            {
                token.WriteTo(writer);
            }
            else
            {
                var o = (JObject)token; 
                var keysRequired = o.Properties().Where(p => p.Name == "x" || p.Name == "y" || p.Name == "z")
                    .Select(p => p.Name).ToList();
                // For a vector (1,2,3) the output starts with "Keys":["x","y","z"] and is followed
                // by the object's own properties.
                o.AddFirst(new JProperty("Keys", new JArray(keysRequired)));
                o.WriteTo(writer);
            }
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            throw new NotImplementedException("Unnecessary because CanRead is false. The type will skip the converter.");
        }
        public override bool CanRead
        {
            // With CanRead false, Json.NET never calls ReadJson and reads Vector3 with its default
            // handling.
            get { return false; }
        }

        public override bool CanConvert(Type objectType)
        {
            // Only an exact Vector3 type matches.
            return objectType == typeof (Vector3);
        }
    }

}
