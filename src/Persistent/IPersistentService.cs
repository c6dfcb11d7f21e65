/*
 * Stores, fetches, lists and removes byte-array values by string key within named categories; keys
 * defaults to null for Retrieve and Remove.
 */
using System.Collections.Generic;

namespace ObteDor.LanveVel.Contracts.Persistent
{
    /// <summary>
    /// 持久化服务接口
    /// </summary>
    public interface IPersistentService
    {
        IDictionary<string, byte[]> Retrieve(string category, string[] keys = null);

        IEnumerable<string> RetrieveKeys(string category);

        void Store(string category, IDictionary<string, byte[]> values);

        void Remove(string category, string[] keys = null);
    }
}
