/*
 * Column value types, held in an enum backed by a byte.
 */
namespace ObteDor.LanveVel.Contracts.Chain
{
    public enum SchemaColumnType : byte
    {
        String = 0,
        Number = 1,
        Blob = 2
    }
}
