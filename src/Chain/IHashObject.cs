/*
 * Contract for objects identified by a 256-bit hash, as cache databases require of their values.
 */
namespace ObteDor.LanveVel.Contracts.Chain
{
    public interface IHashObject
    {
        UInt256 Hash { get; }
    }
}
