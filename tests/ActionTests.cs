/*
 * Checks that each schema and data action, and a LockTarget, survives its own byte serialization
 * with its type, its text form and its JSON intact. Each case pairs an action with the ToString
 * text expected after the round trip. The test picks the reader by whether the action is a
 * SchemaAction.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using ObteDor.LanveVel.Contracts.Chain;
using Xunit;

namespace ObteDor.LanveVel.Contracts.Tests
{
    public class ActionTests
    {
        [Fact]
        public void EachActionComesBackFromItsBytesWithItsFields()
        {
            var cases = new (TxAction action, string text)[]
            {
                (new CreateSchemaAction { Name = "users", Columns = Samples.UserColumns }, "[users]CreateColumns:[P]id:Number,name:String"),
                (new ModifySchemaAction { Name = "users", DropColumns = new[] { "age" }, AddOrModifyColumns = new[] { new SchemaColumnDefinition { Name = "mail", Type = SchemaColumnType.Blob } } }, "[users]DropColumns:age;AddOrModifyColumns:mail:Blob"),
                (new DropSchemaAction { Name = "users" }, "[users]DropSchema"),
                (new InsertDataAction { SchemaName = "users", Columns = new[] { new ColumnData { Name = "id", Data = "1" }, new ColumnData { Name = "name", Data = "ann" } } }, "[users]Insert:id:1,name:ann"),
                (new UpdateDataAction { SchemaName = "users", PrimaryKeyValue = "1", Columns = new[] { new ColumnData { Name = "name", Data = "bob" } } }, "[users]Update[1]:name:bob"),
                (new DeleteDataAction { SchemaName = "users", PrimaryKeyValue = "1" }, "[users]Delete[1]")
            };

            foreach (var (action, text) in cases)
            {
                // Schema and data actions have separate readers, so the case's base type decides
                // which one reads the bytes; the cast gives both branches the TxAction type.
                var back = action is SchemaAction ? SchemaAction.Deserialize(action.Serialize()) : (TxAction)DataAction.Deserialize(action.Serialize());

                Assert.IsType(action.GetType(), back);
                Assert.Equal(text, back.ToString());
                Assert.Equal(action.ToJson(), back.ToJson());
                // The JSON's Type field must hold the concrete class name.
                Assert.Equal(action.GetType().Name, (string)JObject.Parse(back.ToJson())["Type"]);
            }
        }

        [Fact]
        public void LockTargetComesBackAndListsPermissionsByName()
        {
            var target = new LockTarget { TargetType = LockTargetEnum.TableCellData, PublicPermission = LockPermissionEnum.Insert | LockPermissionEnum.Update, TableName = "users", PrimaryKey = "1", ColumnName = "name" };

            var back = LockTarget.Deserialize(target.Serialize());
            var json = JObject.Parse(back.Clone().ToJson());

            Assert.Equal(target.ToJson(), back.ToJson());
            // A flags value with two bits set must be written as an array of the two names, read
            // here from a clone of the deserialized target.
            Assert.Equal(new[] { "Insert", "Update" }, json["PublicPermission"].Values<string>().ToArray());
            Assert.Equal("TableCellData", (string)json["TargetType"]);
        }
    }
}
