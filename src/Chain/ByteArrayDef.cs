/*
 * Base for definitions that give a byte array type its fixed Length.
 */
namespace ObteDor.LanveVel.Contracts.Chain
{
    public abstract class ByteArrayDef
    {
        public abstract int Length { get; }
        protected ByteArrayDef()
        {
        }
    }
}
