/*
 * Kinds of schema action: create, modify or drop a schema.
 */
namespace ObteDor.LanveVel.Contracts.Chain
{
    public enum SchemaActionEnum : int
    {
        CreateSchemaAction = 0,
        ModifySchemaAction = 1,
        DropSchemaAction = 2
    }
}
