/*
 * Reads a JSON array of transactions, as used for Block.Txs, into a Tx array whose elements are
 * SchemaTx, DataTx or LockTx according to each element's Type field. A JSON null gives a null
 * array. Because CanWrite is false, writing uses Newtonsoft's default serialization.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Linq;
using System.Reflection;
using ObteDor.LanveVel.Contracts.Chain;

namespace ObteDor.LanveVel.Contracts.Json
{
    public class TxConverter : JsonConverter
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
            return typeof(Tx).GetTypeInfo().IsAssignableFrom(objectType.GetTypeInfo());
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
            {
                return null;
            }

            var discriminator = "Type";
            return JArray.Load(reader).Select<JToken, Tx>(item =>
            {
                // Type must hold a TxEnum name, matched case-sensitively. An unknown name throws,
                // while a numeric string naming no member gives a null element.
                var type = (TxEnum)Enum.Parse(typeof(TxEnum), item[discriminator].Value<string>());
                switch (type)
                {
                    case TxEnum.SchemaTx: return item.ToObject<SchemaTx>();
                    case TxEnum.DataTx: return item.ToObject<DataTx>();
                    case TxEnum.LockTx: return item.ToObject<LockTx>();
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
