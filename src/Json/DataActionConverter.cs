/*
 * Reads a JSON array of data actions into a DataAction array, creating for each element the
 * concrete class named by its Type field. Because CanWrite is false, writing is left to
 * Newtonsoft's default serialization and WriteJson is not reached.
 */
using System;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Linq;
using ObteDor.LanveVel.Contracts.Chain;

namespace ObteDor.LanveVel.Contracts.Json
{
    public class DataActionConverter : JsonConverter
    {
        public override bool CanWrite
        {
            get
            {
                return false;
            }
        }

        public override bool CanConvert(Type objectType)
        {
            return typeof(DataAction).GetTypeInfo().IsAssignableFrom(objectType.GetTypeInfo());
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var discriminator = "Type";
            return JArray.Load(reader).Select<JToken, DataAction>(item =>
            {
                // Enum.Parse is case-sensitive here and throws for an unknown name or a missing
                // Type. A numeric string naming no member parses without error, and the default
                // case then yields a null element.
                var type = (DataActionEnum)Enum.Parse(typeof(DataActionEnum), item[discriminator].Value<string>());
                switch (type)
                {
                    case DataActionEnum.InsertDataAction: return item.ToObject<InsertDataAction>();
                    case DataActionEnum.UpdateDataAction: return item.ToObject<UpdateDataAction>();
                    case DataActionEnum.DeleteDataAction: return item.ToObject<DeleteDataAction>();
                    default: return null;
                }
            }).ToArray();
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }
    }
}
