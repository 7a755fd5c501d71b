/*
 * Checks two static helpers: a zero chance must lose on every one of 500 draws, and Yielder.Get
 * hands back one shared WaitForSeconds per duration.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class ChanceTests
    {
        [Fact]
        public void ChanceOfZeroNeverWins()
        {
            for (int i = 0; i < 500; i++)
            {
                Assert.False(ChanceManager.GetChance(0));
            }
        }

        [Fact]
        public void YielderCachesOneWaitPerDuration()
        {
            WaitForSeconds a = Yielder.Get(0.3f);

            Assert.Same(a, Yielder.Get(0.3f));
            Assert.NotSame(a, Yielder.Get(0.5f));
        }
    }
}
