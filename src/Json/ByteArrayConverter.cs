/*
 * Converts fixed-length byte array values to and from Base58 JSON strings, choosing the parse
 * method by the definition type T.
 */
using Newtonsoft.Json;
using System;
using ObteDor.LanveVel.Contracts.Chain;

namespace ObteDor.LanveVel.Contracts.Json
{
    public class ByteArrayConverter<T> : JsonConverter where T : ByteArrayDef, new()
    {
        /// <summary>
        /// This matches only the exact ByteArray&lt;T&gt; type, so subclasses such as Address are
        /// converted when the converter is named in a JsonConverter attribute, as BlockHead does.
        /// </summary>
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(ByteArray<T>);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var v = reader.Value;

            // A JSON null reads as null, and so, at the end, does any T other than the four listed
            // definitions.
            if (v == null)
            {
                return null;
            }

            var encoded = v.ToString();
            if (typeof(T) == typeof(AddressDef))
            {
                return Address.ParseBase58(encoded);
            }
            if (typeof(T) == typeof(SignatureDef))
            {
                return Signature.ParseBase58(encoded);
            }
            if (typeof(T) == typeof(PrivateKeyDef))
            {
                return PrivateKey.ParseBase58(encoded);
            }
            if (typeof(T) == typeof(PublicKeyDef))
            {
                return PublicKey.ParseBase58(encoded);
            }

            return null;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var v = value as ByteArray<T>;
            writer.WriteValue(v.ToBase58());
        }
    }
}
