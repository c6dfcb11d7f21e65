namespace ObteDor.LanveVel.Contracts.Utility
{
    /// <summary>
    /// Base58 text in Bitcoin's alphabet, handed on to the SimpleBase package.
    /// </summary>
    public static class Base58
    {
        public static string Encode(byte[] data) => SimpleBase.Base58.Bitcoin.Encode(data);

        public static byte[] Decode(string text) => SimpleBase.Base58.Bitcoin.Decode(text);
    }
}
