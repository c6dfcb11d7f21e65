/*
 * Signs and verifies sequences of byte arrays, derives public keys from private keys and creates
 * new private keys.
 */
using System.Collections.Generic;

namespace ObteDor.LanveVel.Contracts.Chain
{
    public interface ISignAlgorithm
    {
        Signature Sign(IEnumerable<byte[]> data, PrivateKey privateKey);

        bool Verify(IEnumerable<byte[]> data, PublicKey publicKey, Signature sig);

        PublicKey GetPublicKey(PrivateKey privateKey);

        PrivateKey GenerateRandomPrivateKey(long random = 0);
    }
}
