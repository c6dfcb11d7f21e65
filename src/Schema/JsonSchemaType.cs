/*
 * JSON value types as separate bits so they can be combined; Any sets all seven bits, giving 127.
 */
namespace ObteDor.LanveVel.Contracts.Schema
{
    public enum JsonSchemaType
    {
        None = 0,
        String = 1 << 0,
        Float = 1 << 1,
        Integer = 1 << 2,
        Boolean = 1 << 3,
        Object = 1 << 4,
        Array = 1 << 5,
        Null = 1 << 6,
        Any = String | Float | Integer | Boolean | Object | Array | Null
    }
}
