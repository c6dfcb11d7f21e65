/*
 * Implements an immutable, content-hashed Patricia (radix) trie keyed by strings. Each node holds
 * a segment of a key, an optional value, and its children indexed by the first character of their
 * segments. Add and Remove never change existing nodes: they return a new root, and CreateNode
 * rebuilds each node on the path so that every rebuilt node gets a fresh hash from its children's
 * hashes, key segment and value. Children are held either as node references (nodes built in
 * memory) or only as hashes that are resolved through NodeDb (nodes read back by Deserialize), and
 * every child lookup picks between the two. Retrieve, Query and Remove walk down by matching
 * slices of the query at a running position, while CreateTrie and OneTimeGetRoot build a whole
 * tree from key-value pairs.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using ObteDor.LanveVel.Contracts.Serialization;
using ObteDor.LanveVel.Contracts.Chain;
using ObteDor.LanveVel.Contracts.Utility;

namespace ObteDor.LanveVel.Contracts.Trie
{
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    public class PatriciaTrieNode<TValue> : ISerializable, IHashObject
    {
        /// <summary>
        /// Computed once in the constructor from Serialize(), so it covers the child hashes, the
        /// key segment and the value, but not NodeDb or RefChildren.
        /// </summary>
        public UInt256 Hash { get; }
        public TValue Value { get; }
        /// <summary>
        /// Distinguishes a stored default value from no value at all; it decides whether the node
        /// is returned by Retrieve and Query and how the value is serialized.
        /// </summary>
        public bool ValueExist { get; }
        /// <summary>
        /// A partition of the full inserted key string, so startIndex plus Length gives the
        /// position in that key where this node's segment ends; Retrieve and Remove depend on this.
        /// </summary>
        public StringPartition Key { get; }
        public PatriciaTrieNode() : this(null, new StringPartition(string.Empty)) { }
        public PatriciaTrieNode(ITrieNodeDatabase<TValue> db) : this (db, new StringPartition(string.Empty)) { }
        public ITrieNodeDatabase<TValue> NodeDb { get; private set; }
        /// <summary>
        /// Set only when the node was built from in-memory children; null for deserialized nodes,
        /// whose children must then be fetched from NodeDb by hash.
        /// </summary>
        protected IReadOnlyDictionary<char, PatriciaTrieNode<TValue>> RefChildren { get; }
        /// <summary>
        /// Always present, including when RefChildren is set, because the hash and the serialized
        /// form use only these child hashes.
        /// </summary>
        protected IReadOnlyDictionary<char, UInt256> Children { get; }
        protected int KeyLength => Key.Length;
        [DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
        private PatriciaTrieNode<TValue>[] DebugChildren
        {
            // Resolves children through NodeDb by hash even when references are held, so without a
            // database the debugger shows no children.
            get { return NodeDb == null ? null : Children.Values.Select(a => NodeDb[a]).ToArray(); }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay { get { return ToString(); } }
        protected PatriciaTrieNode(ITrieNodeDatabase<TValue> db, StringPartition key)
            : this(db, key, default(TValue), false, new Dictionary<char, PatriciaTrieNode<TValue>>()) { }
        protected PatriciaTrieNode(ITrieNodeDatabase<TValue> db, StringPartition key, TValue value)
            : this(db, key, value, true, new Dictionary<char, PatriciaTrieNode<TValue>>()) { }
        /// <summary>
        /// Child hashes are derived from the references first, and the chained constructor computes
        /// Hash from them; RefChildren is assigned afterwards, which is fine because serialization
        /// never reads it.
        /// </summary>
        protected PatriciaTrieNode(ITrieNodeDatabase<TValue> db, StringPartition key, TValue value, bool valueExist, IReadOnlyDictionary<char, PatriciaTrieNode<TValue>> refChildren)
            : this(db, key, value, valueExist, refChildren.ToDictionary(a => a.Key, a => a.Value.Hash))
        {
            RefChildren = refChildren;
        }
        protected PatriciaTrieNode(ITrieNodeDatabase<TValue> db, StringPartition key, TValue value, bool valueExist, IReadOnlyDictionary<char, UInt256> children)
        {
            Value = value;
            ValueExist = valueExist;
            Key = key;
            Children = children;
            NodeDb = db;
            Hash = new Hash(Serialize());
        }

        /// <summary>
        /// Only replaces the database used to resolve hash-only children; the hash is unaffected
        /// because NodeDb is not serialized.
        /// </summary>
        public void SetDatabase(ITrieNodeDatabase<TValue> nodeDb)
        {
            NodeDb = nodeDb;
        }

        /// <summary>
        /// Writes the child map, the key segment, one method byte, and then the value only when one
        /// exists; Deserialize reads the fields back in this same order, so the two must change
        /// together.
        /// </summary>
        public static byte[] Serialize(PatriciaTrieNode<TValue> node)
        {
            var stream = new SerializationStream();
            stream.SerializeCharSerializableDictionary(node.Children);
            stream.SerializeBytes(node.Key.Serialize());

            ValueSerializeMethod valueSerialize = ValueSerializeMethod.None;
            string valueStringRepresent = null;
            byte[] valueBinaryRepresent = null;
            if (node.ValueExist)
            {
                // The check is made on the declared type TValue, so values whose type implements
                // ISerializable are stored as bytes and all others as strings through
                // Convert.ChangeType.
                if (typeof(ISerializable).IsAssignableFrom(typeof(TValue)))
                {
                    valueSerialize = ValueSerializeMethod.Bytes;
                    valueBinaryRepresent = (node.Value as ISerializable).Serialize();
                }
                else
                {
                    valueSerialize = ValueSerializeMethod.String;
                    valueStringRepresent = (string)Convert.ChangeType(node.Value, typeof(string));
                }
            }
            stream.SerializeByte((byte)valueSerialize);
            if(valueSerialize == ValueSerializeMethod.String)
                stream.SerializeString(valueStringRepresent);
            else if (valueSerialize == ValueSerializeMethod.Bytes)
                stream.SerializeBytes(valueBinaryRepresent);
            
            return stream.ToArray();
        }
        /// <summary>
        /// Starts from an empty-key root without a value and folds every pair through Add, so each
        /// step yields a new root; only the final tree is handed to the database.
        /// </summary>
        public static PatriciaTrieNode<TValue> CreateTrie(IEnumerable<KeyValuePair<string, TValue>> dict, ITrieNodeDatabase<TValue> db = null)
        {
            var root = new PatriciaTrieNode<TValue>(db);
            foreach (var item in dict)
            {
                root = root.Add(item.Key, item.Value);
            }
            db?.AddTree(root);
            return root;
        }
        public static UInt256 OneTimeGetRoot(params TValue[] values)
        {
            // The keys are the Base64 form of each value's hash, which only exists for IHashObject
            // values.
            if (!typeof(IHashObject).IsAssignableFrom(typeof(TValue))) throw new ArgumentException("use this interface only when the type implemented IHashObject interface", nameof(values));
            return OneTimeGetRoot(values, a => (a as IHashObject).Hash.ToBase64());
        }
        public static UInt256 OneTimeGetRoot(TValue[] values, Func<TValue,string> keyMap)
        {
            // ToDictionary throws on duplicate keys, so two values mapping to the same key (for
            // example equal hashes) make this fail rather than overwrite.
            return OneTimeGetRoot(values.ToDictionary(a => keyMap(a), a => a));
        }
        public static UInt256 OneTimeGetRoot(IEnumerable<KeyValuePair<string, TValue>> dict)
        {
            return CreateTrie(dict).Hash;
        }
        /// <summary>
        /// Yields nodes in pre-order (the node before its children), skipping valueless nodes
        /// unless withNoValueNode is set; with onlyNewNode, a node already found in db is skipped
        /// together with its whole subtree.
        /// </summary>
        public IEnumerable<PatriciaTrieNode<TValue>> Traversal(bool withNoValueNode = false, bool onlyNewNode = false, ITrieNodeDatabase<TValue> db = null)
        {
            if (onlyNewNode && db == null) throw new ArgumentNullException("node db should not be null to traverse throw new node");

            // When onlyNewNode is false the database is never consulted, so db may be null in that
            // case.
            if (!(onlyNewNode && db[Hash] != null))
            {
                if (ValueExist || withNoValueNode)
                    yield return this;
                // Hash-only children are resolved through this node's NodeDb, not through the db
                // argument, which is used only for the already-stored check.
                var childNodes = RefChildren == null ? Children.Values.SelectMany(node => NodeDb[node].Traversal(withNoValueNode, onlyNewNode, db)) :
                    RefChildren.Values.SelectMany(node => node.Traversal(withNoValueNode, onlyNewNode, db));
                foreach (var item in childNodes)
                    yield return item;
            }
        }

        public override string ToString()
        {
            return $"[{Hash.ToShort(7)}]{Key}" + ": " + (ValueExist ? Value.ToString() : "(NONE)") + ", Children: " + string.Join(";", Children.Keys);
        }
        public virtual PatriciaTrieNode<TValue> Add(string key, TValue value)
        {
            if (key == null) throw new ArgumentNullException(nameof(key));
            return Add(new StringPartition(key), value);
        }

        public IEnumerable<PatriciaTrieNode<TValue>> Query(string query)
        {
            return Query(query, 0);
        }
        /// <summary>
        /// Keys that are not found make the inner Remove return null; the current root is then kept
        /// and the next key is applied to it.
        /// </summary>
        public PatriciaTrieNode<TValue> Remove(params string[] keys)
        {
            var result = this;
            foreach (var key in keys)
            {
                var newRoot = result.Remove(key, 0);
                if (newRoot != null)
                    result = newRoot;
            }
            return result;
        }
        public PatriciaTrieNode<TValue> Retrieve(string key)
        {
            return Retrieve(key, 0);
        }
        public byte[] Serialize()
        {
            return Serialize(this);
        }
        /// <summary>
        /// The copy comes back through Deserialize, so it holds only child hashes and needs NodeDb
        /// to reach its children.
        /// </summary>
        public PatriciaTrieNode<TValue> Clone()
        {
            return Deserialize(this.Serialize(), NodeDb);
        }
        public PatriciaTrieNode<TValue> Remove(string key)
        {
            return Remove(key, 0);
        }

        /// <summary>
        /// Mirrors Serialize: child hashes, key, method byte, then the value. The resulting node
        /// has no RefChildren, so its children are looked up in db by hash.
        /// </summary>
        public static PatriciaTrieNode<TValue> Deserialize(byte[] bytes, ITrieNodeDatabase<TValue> db = null)
        {
            var reader = new DeserializationStream(bytes);
            var children = reader.DeserializeCharSerializableDictionary(a => new UInt256(a)).ToDictionary(a=>a.Key, a=>a.Value);
            var key = StringPartition.Deserialize(reader.DeserializeBytes());

            var valueType = (ValueSerializeMethod)reader.DeserializeByte();
            TValue value = default(TValue);
            if (valueType == ValueSerializeMethod.String)
            {
                var str = reader.DeserializeString();
                if (str != null)
                    value = (TValue)Convert.ChangeType(str, typeof(TValue));
            }
            else if (valueType == ValueSerializeMethod.Bytes)
                if (typeof(ISerializable).IsAssignableFrom(typeof(TValue)))
                {
                    var valueBytes = reader.DeserializeBytes();
                    // The value type's public static Deserialize is found by reflection and called
                    // with the bytes first, padded with nulls up to its parameter count; for
                    // example a two-parameter method receives the bytes and null.
                    var deserializeMethod = typeof(TValue).GetMethod("Deserialize", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
                    var parameters = (new[] { valueBytes, null, null, null }).Take(deserializeMethod.GetParameters().Length).ToArray();
                    value = (TValue)deserializeMethod.Invoke(null, parameters);
                }
                else
                    throw new DeserializationException(string.Format("type [{0}] must implement {1}", typeof(TValue), nameof(ISerializable)));

            // ValueExist is restored from the method byte, so a node that was written with None
            // comes back without a value even if TValue is a value type.
            return new PatriciaTrieNode<TValue>(db, key, value, valueType != ValueSerializeMethod.None, children);
        }
        /// <summary>
        /// Compares this node's segment with the rest of the key. For example, with segment "abc":
        /// adding "abc" overwrites the value, "abcd" descends with "d", "ab" splits this node below
        /// "ab", and "abd" creates "ab" with children 'c' and 'd'.
        /// </summary>
        internal virtual PatriciaTrieNode<TValue> Add(StringPartition keyRest, TValue value)
        {
            var zipResult = Key.ZipWith(keyRest);

            switch (zipResult.MatchKind)
            {
                case MatchKind.ExactMatch:
                    {
                        // overwrite
                        return CreateNode(this, Key, value, true);
                    }
                case MatchKind.IsContained:
                    {
                        // deep add
                        return GetOrCreateChild(zipResult.OtherRest, value);
                    }
                case MatchKind.Contains:
                    {
                        // split one
                        return SplitOne(zipResult, value);
                    }
                case MatchKind.Partial:
                    {
                        // split two
                        return SplitTwo(zipResult, value);
                    }
                default:
                    throw new NotImplementedException(string.Format("corresponding processing code of [{0}] is not implemented", zipResult.MatchKind));

            }
        }
        /// <summary>
        /// Returns the rebuilt node for this level, or null when the key is not present, letting
        /// the public Remove keep the old root.
        /// </summary>
        protected internal PatriciaTrieNode<TValue> Remove(string key, int position, PatriciaTrieNode<TValue> parent = null)
        {
            if (EndOfString(position, key))
            {
                // Only a value node whose segment ends exactly at the query length counts as the
                // key, so a query that stops inside a longer stored key finds nothing.
                var node = ValuesDeep().FirstOrDefault(a => a.Key.Length + a.Key.startIndex == key.Length);
                if (node == null)
                {
                    return null;
                }

                // At the root there is no parent, so the root itself drops its value.
                return parent == null ? CreateNode(this, Key, default(TValue), false) : parent.Remove(node);
            }
            else
            {
                var child = RemoveDeep(key, position);
                if (child == null)
                {
                    return null;
                }

                // A returned node with this node's key is already the rebuilt version of this
                // node, because the removal happened one level down, so it is returned as is.
                // Otherwise it is the rebuilt child and is relinked under the character at this
                // position, merged into its only child if it was left with no value.
                return child.Key == Key ? child : !child.ValueExist && child.Children.Count == 1 ? RemoveOnlyChild(child, key[position], this) : CreateNode(this, Key, Value, ValueExist, a => a[key[position]] = child);
            }
        }
        /// <summary>
        /// Yields every child node, resolving hash-only children through NodeDb.
        /// </summary>
        protected IEnumerable<PatriciaTrieNode<TValue>> GetChildrenNodes()
        {
            return RefChildren == null ? Children.Values.Select(a => NodeDb[a]) : RefChildren.Values;
        }

        /// <summary>
        /// Children are indexed by the first character of their segment: a free slot gets a new
        /// leaf, otherwise the add recurses into the existing child, and in both cases this node is
        /// rebuilt with the new child in that slot.
        /// </summary>
        protected PatriciaTrieNode<TValue> GetOrCreateChild(StringPartition key, TValue value)
        {
            var child = GetChild(key[0]);
            if (child == null)
            {
                var newchild = new PatriciaTrieNode<TValue>(NodeDb, key, value);
                return CreateNode(this, Key, Value, ValueExist, a =>
                {
                    a.Add(key[0], newchild);
                });
            }
            else
            {
                var newchild = child.Add(key, value);
                return CreateNode(this, Key, Value, ValueExist, a => { a[key[0]] = newchild; });
            }
        }
        /// <summary>
        /// Callers check EndOfString first, so position is always inside the query here. The child
        /// is accepted only if its key starts with the query slice of the same length beginning at
        /// position.
        /// </summary>
        protected PatriciaTrieNode<TValue> GetChildOrNull(string query, int position)
        {
            if (query == null) throw new ArgumentNullException(nameof(query));
            var child = GetChild(query[position]);
            if (child != null)
            {
                var partition = new StringPartition(query, position, child.Key.Length);
                if (child.Key.StartsWith(partition)) return child;
            }
            return null;
        }
        protected IEnumerable<PatriciaTrieNode<TValue>> QueryChildren(string query, int position)
        {
            if (query == null) throw new ArgumentNullException(nameof(query));
            // A '?' at this position matches the child under any first character, and the rest of
            // that child's key segment is compared with wildcard rules as below.
            if (query[position] == '?') return GetChildren().Where(child => child.Key.WildcardStartsWith(new StringPartition(query, position, child.Key.Length)));

            var child = GetChild(query[position]);
            if (child != null)
            {
                var partition = new StringPartition(query, position, child.Key.Length);
                if (child.Key.WildcardStartsWith(partition))
                    return new[] { child };
            }
            return Enumerable.Empty<PatriciaTrieNode<TValue>>();
        }
        /// <summary>
        /// When the query is used up, every value node in the subtree is returned, so Query works
        /// as a prefix search and '?' can stand for any single character.
        /// </summary>
        protected virtual IEnumerable<PatriciaTrieNode<TValue>> Query(string query, int position)
        {
            return EndOfString(position, query) ? ValuesDeep() : QueryDeep(query, position);
        }
        /// <summary>
        /// The position moves forward by each matched child's segment length before the search
        /// continues in that child.
        /// </summary>
        protected virtual IEnumerable<PatriciaTrieNode<TValue>> QueryDeep(string query, int position)
        {
            var children = QueryChildren(query, position);
            foreach (var child in children)
            {
                var nodes = child?.Query(query, position + child.KeyLength) ?? Enumerable.Empty<PatriciaTrieNode<TValue>>();
                foreach (var node in nodes) yield return node;
            }
        }
        /// <summary>
        /// Pre-order: this node comes first, followed by each child's subtree.
        /// </summary>
        protected IEnumerable<PatriciaTrieNode<TValue>> Subtree()
        {
            return Enumerable.Repeat(this, 1).Concat(GetChildrenNodes().SelectMany(child => child.Subtree()));
        }
        /// <summary>
        /// Descends segment by segment; at the end of the query, the same end-position test as in
        /// Remove picks the node.
        /// </summary>
        protected PatriciaTrieNode<TValue> Retrieve(string key, int position)
        {
            return EndOfString(position, key) ? ValuesDeep().FirstOrDefault(a => a.Key.Length + a.Key.startIndex == key.Length) : RetrieveDeep(key, position);
        }
        protected virtual PatriciaTrieNode<TValue> RetrieveDeep(string query, int position)
        {
            var child = GetChildOrNull(query, position);
            return child?.Retrieve(query, position + child.KeyLength);
        }
        protected virtual PatriciaTrieNode<TValue> RemoveDeep(string query, int position)
        {
            var child = GetChildOrNull(query, position);
            return child?.Remove(query, position + child.KeyLength, this);
        }
        /// <summary>
        /// Called on the parent of the node to be removed: a leaf is dropped, a node with one child
        /// is merged into that child, and a node with several children only loses its value.
        /// </summary>
        protected PatriciaTrieNode<TValue> Remove(PatriciaTrieNode<TValue> child = null)
        {
            var key = child.Key[0];
            var parent = this;

            if (parent.Children.ContainsKey(key))
            {
                if (child.Children.Count == 0)
                {
                    return RemoveChildDirectly(key, parent);
                }
                else if (child.Children.Count == 1)
                {
                    return RemoveOnlyChild(child, key, parent);
                }
                else
                {
                    return EmptyChild(child, key, parent);
                }
            }

            return null;
        }
        [DebuggerStepThrough]
        private static bool EndOfString(int position, string text) => position >= text.Length;
        /// <summary>
        /// Keeps the child's segment and children and clears only its value, then relinks it in the
        /// rebuilt parent.
        /// </summary>
        private static PatriciaTrieNode<TValue> EmptyChild(PatriciaTrieNode<TValue> child, char key, PatriciaTrieNode<TValue> parent)
        {
            var newchild = CreateNode(child, child.Key, default(TValue), false);
            return CreateNode(parent, parent.Key, parent.Value, parent.ValueExist, a => a[key] = newchild);
        }
        /// <summary>
        /// Used where a valueless or removed node has exactly one child; that grandchild takes its
        /// place under the same character, keeping the grandchild's value and children.
        /// </summary>
        private static PatriciaTrieNode<TValue> RemoveOnlyChild(PatriciaTrieNode<TValue> child, char key, PatriciaTrieNode<TValue> parent)
        {
            var grandson = child.RefChildren == null ? parent.NodeDb[child.Children.Single().Value] : child.RefChildren.Single().Value;
            // Widens the grandchild's partition backwards over the removed node's segment in the
            // same origin string; for example, a segment at start 2 of length 2 and a grandchild
            // at start 4 of length 2 merge into start 2 of length 4.
            var mergedKey = new StringPartition(grandson.Key.origin, grandson.Key.startIndex - child.KeyLength, grandson.KeyLength + child.KeyLength);
            var newchild = CreateNode(grandson, mergedKey, grandson.Value, grandson.ValueExist);
            return CreateNode(parent, parent.Key, parent.Value, parent.ValueExist, a => a[key] = newchild);
        }
        private static PatriciaTrieNode<TValue> RemoveChildDirectly(char key, PatriciaTrieNode<TValue> parent)
        {
            return CreateNode(parent, parent.Key, parent.Value, parent.ValueExist, a => a.Remove(key));
        }
        /// <summary>
        /// The central rebuild step: copies the origin node's children into a mutable map of node
        /// references, lets the action change it, and builds a new node with the origin's database,
        /// so the origin node itself is left as it was.
        /// </summary>
        private static PatriciaTrieNode<TValue> CreateNode(PatriciaTrieNode<TValue> originNode, StringPartition key, TValue value, bool valueExist, Action<Dictionary<char, PatriciaTrieNode<TValue>>> refChildrenAction = null, bool fromEmpty = false)
        {
            // fromEmpty starts with no children; the splits use it because the old node's children
            // move down together with the old node.
            var refChildrenDict = fromEmpty ? new Dictionary<char, PatriciaTrieNode<TValue>>() :
                originNode.RefChildren != null ? originNode.RefChildren.ToDictionary(a => a.Key, a => a.Value) :
                originNode.Children.Select(a => new { Key = a.Key, Value = originNode.NodeDb[a.Value] }).ToDictionary(a => a.Key, a => a.Value);
            if (refChildrenAction != null) refChildrenAction(refChildrenDict);
            return new PatriciaTrieNode<TValue>(originNode.NodeDb, key, value, valueExist, refChildrenDict);
        }
        private PatriciaTrieNode<TValue> GetChild(char c)
        {
            if (RefChildren == null)
            {
                if (!Children.TryGetValue(c, out var reference)) return null;
                return NodeDb[reference];
            }
            else
            {
                if (!RefChildren.TryGetValue(c, out var subTreeNode)) return null;
                return subTreeNode;
            }
        }
        private IEnumerable<PatriciaTrieNode<TValue>> GetChildren()
        {
            return RefChildren == null ? Children.Select(a => NodeDb[a.Value]) : RefChildren.Values;
        }
        /// <summary>
        /// For example, segment "abc" with value X and added key "ab" with value Y: the result is
        /// "ab" = Y with the single child 'c' -&gt; "c" = X, which keeps the old children.
        /// </summary>
        private PatriciaTrieNode<TValue> SplitOne(ZipResult zipResult, TValue value)
        {
            var leftChild = CreateNode(this, zipResult.ThisRest, this.Value, ValueExist);
            StringPartition key = zipResult.CommonHead;
            return CreateNode(this, key, value, true, a => a.Add(zipResult.ThisRest[0], leftChild), true);
        }
        /// <summary>
        /// The new parent keeps only the common head and no value; the old node moves under the
        /// first character of its remainder, and a new leaf for the added key goes under the first
        /// character of the other remainder.
        /// </summary>
        private PatriciaTrieNode<TValue> SplitTwo(ZipResult zipResult, TValue value)
        {

            var leftChild = CreateNode(this, zipResult.ThisRest, this.Value, ValueExist);
            var rightChild = new PatriciaTrieNode<TValue>(NodeDb, zipResult.OtherRest, value);
            StringPartition key = zipResult.CommonHead;
            var leftKey = zipResult.ThisRest[0];
            var rightKey = zipResult.OtherRest[0];
            return CreateNode(this, key, default(TValue), false, a => { a.Add(leftKey, leftChild); a.Add(rightKey, rightChild); }, true);
        }
        private IEnumerable<PatriciaTrieNode<TValue>> ValuesDeep() => Subtree().Where(a => a.ValueExist);

        /// <summary>
        /// These byte values are written into each node's serialized form and therefore into its
        /// hash, so changing them changes every hash and breaks the reading of stored nodes.
        /// </summary>
        private enum ValueSerializeMethod : byte
        {
            None = 0,
            String = 1,
            Bytes = 2,
        }
    }
}
