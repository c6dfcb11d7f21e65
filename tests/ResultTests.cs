/*
 * Checks that CommonResult and CommonResult<T> convert to true on success and to false on failure
 * or null. It also checks that From carries a failure's error along with a new payload, and that
 * the result deconstructs into status, error and payload.
 */
using ObteDor.LanveVel.Contracts.Chain;
using Xunit;

namespace ObteDor.LanveVel.Contracts.Tests
{
    public class ResultTests
    {
        [Fact]
        public void SuccessAndFailureCarryTheirStatus()
        {
            var success = new CommonResult<int>(5);
            var failure = CommonResult.Fail("broken");
            var (ok, error, payload) = CommonResult.From(failure, "kept");

            Assert.True(success);
            Assert.Equal(5, success.Payload);
            Assert.False(failure);
            Assert.False(new CommonResult<int>("broken", 1));
            Assert.False(ok);
            Assert.Equal("broken", error);
            Assert.Equal("kept", payload);
            Assert.True(CommonResult.From(CommonResult.Success, 3));
            Assert.True(CommonResult.From<string>("x"));
            Assert.False(CommonResult.Fail<string>("broken"));
            Assert.False((CommonResult)null);
        }
    }
}
