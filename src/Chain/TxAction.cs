/*
 * Abstract base for transaction actions: subtypes supply a binary Serialize and a ToString that
 * also drives the debugger display, and ToJson uses Newtonsoft.Json.
 */
using Newtonsoft.Json;
using ObteDor.LanveVel.Contracts.Serialization;
using System.Diagnostics;

namespace ObteDor.LanveVel.Contracts.Chain
{
    [DebuggerDisplay("{DebuggerDisplay, nq}")]
    public abstract class TxAction : ISerializable
    {
        public abstract byte[] Serialize();

        protected string DebuggerDisplay => ToString();

        public string ToJson() => JsonConvert.SerializeObject(this);
    }
}
