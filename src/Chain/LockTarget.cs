/*
 * Names what a lock applies to: a target kind, a table, a primary key and a column, plus a public
 * permission flag set. It writes a fixed-order byte form, where each enum is cast to a single
 * byte. It also writes JSON, where the converters render the target kind as its name and the
 * permission as flags. Clone copies by writing these bytes and reading them back.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Diagnostics;
using ObteDor.LanveVel.Contracts.Json;
using ObteDor.LanveVel.Contracts.Serialization;

namespace ObteDor.LanveVel.Contracts.Chain
{
    /// <summary>
    /// Makes the debugger show the DebuggerDisplay string without quotes, instead of calling
    /// ToString.
    /// </summary>
    [DebuggerDisplay("{DebuggerDisplay, nq}")]
    public class LockTarget : ISerializable
    {
        [JsonConverter(typeof(StringEnumConverter))]
        public LockTargetEnum TargetType { get; set; }
        /// <summary>
        /// public permission
        /// </summary>
        [JsonConverter(typeof(FlagEnumConverter<LockPermissionEnum>))]
        public LockPermissionEnum PublicPermission { get; set; }
        public string TableName { get; set; }
        public string PrimaryKey { get; set; }
        public string ColumnName { get; set; }

        /// <summary>
        /// Concatenation turns null strings into empty text. For example, TableName users,
        /// PrimaryKey 7 and a null ColumnName end the display with users:7:.
        /// </summary>
        protected string DebuggerDisplay => $"[{TargetType}][{PublicPermission}]" + TableName + ":" + PrimaryKey + ":" + ColumnName;

        public static byte[] Serialize(LockTarget target)
        {
            SerializationStream builder = new SerializationStream();
            builder.SerializeByte((byte)target.TargetType);
            // The permission flag set is cast to a single byte, so only values from 0 to 255 come
            // back unchanged after Deserialize.
            builder.SerializeByte((byte)target.PublicPermission);
            builder.SerializeString(target.TableName);
            builder.SerializeString(target.PrimaryKey);
            builder.SerializeString(target.ColumnName);
            return builder.ToArray();
        }

        public static LockTarget Deserialize(byte[] bytes)
        {
            DeserializationStream stream = new DeserializationStream(bytes);
            // Reads the five fields in exactly the order Serialize writes them: two single-byte
            // enums, then three strings.
            var targetType = (LockTargetEnum)stream.DeserializeByte();
            var publicPermission = (LockPermissionEnum)stream.DeserializeByte();
            var tableName = stream.DeserializeString();
            var primaryKey = stream.DeserializeString();
            var columnName = stream.DeserializeString();

            return new LockTarget()
            {
                TargetType = targetType,
                PublicPermission = publicPermission,
                TableName = tableName,
                PrimaryKey = primaryKey,
                ColumnName = columnName
            };
        }

        public string ToJson()
        {
            return JsonConvert.SerializeObject(this);
        }

        public LockTarget Clone()
        {
            return Deserialize(Serialize());
        }

        public byte[] Serialize()
        {
            return Serialize(this);
        }
    }
}
