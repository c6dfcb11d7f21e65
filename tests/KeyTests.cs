/*
 * Checks the fixed-length key types and UInt256. Base58 text must parse back to the same bytes,
 * Empty values must have their type's length, and a wrong length must be refused. UInt256 must
 * also compare, print and hash consistently.
 */
using System;
using System.Text;
using ObteDor.LanveVel.Contracts.Chain;
using Xunit;

namespace ObteDor.LanveVel.Contracts.Tests
{
    public class KeyTests
    {
        [Fact]
        public void KeysComeBackFromTheirBase58Text()
        {
            var address = new Address(Samples.Bytes(20, 3));
            var publicKey = new PublicKey(Samples.Bytes(33, 4));
            var privateKey = new PrivateKey(Samples.Bytes(32, 5));
            var signature = new Signature(Samples.Bytes(64, 6));

            Assert.Equal(Samples.Bytes(20, 3), (byte[])Address.ParseBase58(address.ToBase58()));
            Assert.Equal(Samples.Bytes(33, 4), (byte[])PublicKey.ParseBase58(publicKey.ToBase58()));
            Assert.Equal(Samples.Bytes(32, 5), (byte[])PrivateKey.ParseBase58(privateKey.ToBase58()));
            Assert.Equal(Samples.Bytes(64, 6), (byte[])Signature.ParseBase58(signature.ToBase58()));
            // In Bitcoin Base58 each leading zero byte becomes '1', so twenty '1' characters is
            // the text of twenty zero bytes.
            Assert.Equal(new string('1', 20), Address.Empty.ToBase58());
            Assert.Equal(33, ((byte[])PublicKey.Empty).Length);
            Assert.Equal(64, ((byte[])Signature.Empty).Length);
        }

        [Fact]
        public void KeyOfTheWrongLengthIsRejected()
        {
            Assert.Throws<ArgumentException>(() => new Address(new byte[21]));
            // An address's Base58 text decodes to 20 bytes, which the 64-byte signature type must
            // refuse.
            Assert.Throws<ArgumentException>(() => Signature.ParseBase58(Address.Empty.ToBase58()));
        }

        [Fact]
        public void UInt256AndHashText()
        {
            var value = (UInt256)new Hash("Hello World!");
            var text = value.ToBase58();

            Assert.Equal(value, UInt256.Parse(text));
            Assert.NotEqual(value, UInt256.Zero);
            Assert.True(UInt256.Zero.CompareTo(value) < 0 && value.CompareTo(UInt256.Zero) > 0);
            // ToString shows the first eight Base58 characters, the same as ToShort's default
            // length.
            Assert.Equal(text.Substring(0, 8), value.ToString());
            Assert.Equal(Convert.ToBase64String(value), value.ToBase64());
            // Parse accepts Base58 text shorter than a 32-byte hash and prints it back unchanged,
            // and its bytes are then compared as UTF-8 text.
            Assert.Equal("2NEpo7TZRRrLZSi2U", UInt256.Parse("2NEpo7TZRRrLZSi2U").ToBase58());
            Assert.Equal("Hello World!", Encoding.UTF8.GetString(UInt256.Parse("2NEpo7TZRRrLZSi2U")));
            Assert.Equal(value, (UInt256)new Hash(Encoding.UTF8.GetBytes("Hello World!")));
            // Hashing the text, its bytes, or those bytes in two pieces must give the same value.
            Assert.Equal(value, (UInt256)new Hash(new[] { Encoding.UTF8.GetBytes("Hello "), Encoding.UTF8.GetBytes("World!") }));
        }
    }
}
