/*
 * Dictionary of values keyed by UInt256; Add takes only the value, which must be serializable and
 * expose a Hash.
 */
using ObteDor.LanveVel.Contracts.Chain;
using ObteDor.LanveVel.Contracts.Serialization;
using System;
using System.Collections.Generic;

namespace ObteDor.LanveVel.Contracts.Persistent
{
    public interface ICacheDatabase<TValue> : IDictionary<UInt256, TValue>, IDisposable where TValue : ISerializable, IHashObject
    {
        void Add(TValue value);
    }
}
