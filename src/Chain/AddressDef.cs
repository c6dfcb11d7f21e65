/*
 * Sets Length, and so the size Address.Empty allocates, to 20 bytes through DefLength.
 */
namespace ObteDor.LanveVel.Contracts.Chain
{
    public class AddressDef : ByteArrayDef
    {
        public const int DefLength = 20;
        public override int Length
        {
            get
            {
                return DefLength;
            }
        }
    }
}
