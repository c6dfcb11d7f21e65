/*
 * Read-only list of ScriptToken values holding unlock tokens followed by lock tokens, as built by
 * the + operator of UnlockScripts; it converts only to an array.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;

namespace ObteDor.LanveVel.Contracts.SmartContracts
{
    [DebuggerDisplay("{DebuggerDisplay, nq}")]
    public class WholeScripts : ReadOnlyCollection<ScriptToken>
    {
        public WholeScripts(IList<ScriptToken> list) : base(list)
        {
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        protected string DebuggerDisplay => string.Join(
            System.Environment.NewLine,
            this.Select(a => a.ToString()) ?? new string[0]);

        public static WholeScripts Empty => new WholeScripts(new ScriptToken[0]);

        public static implicit operator ScriptToken[](WholeScripts s)
        {
            // ToArray returns a copy, not the backing list.
            return s.ToArray();
        }
    }
}
