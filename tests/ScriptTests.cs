/*
 * Checks that unlock and lock scripts join in that order, and that a null unlock side leaves just
 * the lock tokens. It also checks that unlock tokens print one per line, and that both script sets
 * come back from a lock transaction's bytes.
 */
using System.Linq;
using ObteDor.LanveVel.Contracts.Chain;
using ObteDor.LanveVel.Contracts.SmartContracts;
using Xunit;

namespace ObteDor.LanveVel.Contracts.Tests
{
    public class ScriptTests
    {
        [Fact]
        public void UnlockPlusLockGivesTheWholeScript()
        {
            WholeScripts whole = Samples.Unlock + Samples.Lock;
            WholeScripts lockOnly = (UnlockScripts)null + Samples.Lock;

            Assert.Equal(new[] { "sig", "key", "check" }, whole.Select(a => a.Value));
            Assert.Equal(new[] { "check" }, lockOnly.Select(a => a.Value));
            Assert.Equal("sig\nkey", Samples.Unlock.ToString());
        }

        [Fact]
        public void ScriptsComeBackFromTxBytes()
        {
            var back = (LockTx)Tx.Deserialize(Samples.LockTx.Serialize());

            Assert.Equal(new[] { "check" }, back.LockScripts.Select(a => a.Value));
            Assert.Equal(new[] { "sig", "key" }, back.UnlockScripts.Select(a => a.Value));
        }
    }
}
