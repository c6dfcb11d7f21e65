/*
 * Read-only list of ScriptToken values that, added to a LockScripts, produces a WholeScripts; it
 * also converts to and from token arrays and shows one token per line in the debugger.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;

namespace ObteDor.LanveVel.Contracts.SmartContracts
{
    [DebuggerDisplay("{DebuggerDisplay, nq}")]
    public class UnlockScripts : ReadOnlyCollection<ScriptToken>
    {
        public UnlockScripts(IList<ScriptToken> list) : base(list)
        {
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        protected string DebuggerDisplay => string.Join(
            System.Environment.NewLine,
            this.Select(a => a.ToString()) ?? new string[0]);

        public static UnlockScripts Empty => new UnlockScripts(new ScriptToken[0]);

        public static WholeScripts operator +(UnlockScripts us, LockScripts ls)
        {
            // Unlock tokens come first, then lock tokens; a null left side counts as empty, while
            // a null LockScripts makes Concat throw.
            return new WholeScripts((us ?? new UnlockScripts(new ScriptToken[0])).Concat(ls).ToList());
        }

        public static implicit operator ScriptToken[](UnlockScripts s)
        {
            // Copies into a new array.
            return s.ToArray();
        }

        public static explicit operator UnlockScripts(ScriptToken[] s)
        {
            return new UnlockScripts(s);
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
