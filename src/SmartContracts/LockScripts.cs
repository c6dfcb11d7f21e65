/*
 * Read-only list of ScriptToken values wrapping the given list, with conversions to and from token
 * arrays and a debugger view that shows one token per line.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;

namespace ObteDor.LanveVel.Contracts.SmartContracts
{
    [DebuggerDisplay("{DebuggerDisplay, nq}")]
    public class LockScripts : ReadOnlyCollection<ScriptToken>
    {
        public LockScripts(IList<ScriptToken> list) : base(list)
        {
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        protected string DebuggerDisplay => string.Join(
            System.Environment.NewLine,
            this.Select(a => a.ToString()) ?? new string[0]);

        /// <summary>
        /// Returns a new empty instance on every access.
        /// </summary>
        public static LockScripts Empty => new LockScripts(new ScriptToken[0]);

        public static implicit operator ScriptToken[](LockScripts ls)
        {
            // ToArray copies, so changing the result does not affect this collection.
            return ls.ToArray();
        }

        public static explicit operator LockScripts(ScriptToken[] s)
        {
            return new LockScripts(s);
        }

        public bool IsEmpty()
        {
            return this.Count == 0;
        }

        public override string ToString()
        {
            return string.Join("\n", this.Select(a => a.ToString()) ?? new string[0]);
        }
    }
}
