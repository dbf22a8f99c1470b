/*
 * Drives the game through scripted commands from Tests.Play (Fresh, Do, See, Balance) and checks
 * coin and ad-removal purchases, the ownership check when the shop starts, and ad pacing. Each
 * test starts from Fresh, sets store state through the purchase manager's test hooks, then reads
 * results back as strings from named views. Order matters: a product must be marked paid before
 * its buy command, and owned before the Menu load that runs the start check.
 */
using Xunit;
using static Tests.Play;

namespace Tests
{
    public class ShopTests
    {
        /// <summary>
        /// Shared SA_Singleton instance through which tests mark products as paid or owned.
        /// </summary>
        static AndroidInAppPurchaseManager Store
        {
            get { return SA_Singleton<AndroidInAppPurchaseManager>.instance; }
        }

        [Fact]
        public void OnlyAPaidPurchaseCreditsAndRemovesAds()
        {
            var s = Fresh("load Menu", "frames 90", "buy get_dol_750");
            // An unpaid buy changes nothing: the starting balance of 1000 stays and no popup
            // opens.
            Assert.Equal(1000, Balance());
            Assert.Equal("hidden", s.See("popup"));
            Store.TestMarkPaid("get_dol_750");
            s.Do("buy get_dol_750");
            // Once the product is paid, the same buy credits 750, so 1000 + 750 = 1750, and both
            // balance labels show it.
            Assert.Equal(1750, Balance());
            Assert.Equal("Bought: 750 coins", s.See("popup"));
            Assert.Equal("1750", s.See("balance label"));
            Assert.Equal("1750", s.See("shop balance label"));
            Store.TestMarkPaid("remove_ads");
            s.Do("buy remove_ads");
            Assert.Equal("True", s.See("ads removed"));
            Assert.Equal("Bought: No more ads", s.See("popup"));
        }

        [Fact]
        public void OwnedCoinPackIsCreditedWhenTheShopStarts()
        {
            var s = Fresh();
            CritV.sgmdb(500);
            Store.TestMarkOwned("get_dol_1000");
            s.Do("load Menu", "frames 5");
            // The expected 1500 is the 500 passed to CritV.sgmdb plus the owned 1000-coin pack.
            Assert.Equal(1500, Balance());
            Assert.Equal("Bought: 1000 coins", s.See("popup"));
            // Loading Menu again must not credit the owned pack a second time.
            s.Do("load Menu", "frames 5");
            Assert.Equal(1500, Balance());
        }

        [Theory]
        [InlineData(true, false, "True", false)]
        [InlineData(true, true, "True", false)]
        [InlineData(false, true, "False", true)]
        [InlineData(false, false, "False", false)]
        public void StartCheckMatchesTheAdsFlagToOwnership(bool owned, bool flag, string removed, bool cheater)
        {
            var s = Fresh();
            if (owned) Store.TestMarkOwned("remove_ads");
            if (flag) AMan.setD();
            s.Do("load Menu", "frames 3");
            // Ownership alone decides the removed state; a set flag without ownership marks a
            // cheater, while a flag with ownership, or neither, does not.
            Assert.Equal(removed, s.See("ads removed"));
            Assert.Equal(cheater, AMan.is_cheatter);
        }

        [Fact]
        public void AdsFollowTheChallengesWeightAndStopWhenRemoved()
        {
            var s = Fresh("play 1", "enter finish", "frames 200");
            Assert.Equal("0", s.See("ads shown"));
            s.Do("play 1", "enter finish", "frames 200", "play 1", "enter finish", "frames 200");
            Assert.Equal("2", s.See("ads shown"));
            Store.TestMarkPaid("remove_ads");
            s.Do("load Menu", "buy remove_ads");
            for (int i = 0; i < 3; i++) s.Do("play 0", "enter finish", "frames 200");
            // Removal stops further ads, so three more finishes leave the count at 2.
            Assert.Equal("2", s.See("ads shown"));
        }

        // A push adds its weight and shows an ad at 1, keeping the surplus; removed ads block all,
        // a cheater (marked, or whose flag was reset to 0) sees one on every push.
        [Theory]
        [InlineData("", 2, 0.67f, 1)]
        [InlineData("", 3, 0.67f, 2)]
        [InlineData("", 3, 0.33f, 0)]
        [InlineData("removed", 3, 1f, 0)]
        [InlineData("cheater", 2, 0.1f, 2)]
        [InlineData("reset", 2, 0.1f, 2)]
        [InlineData("removed cheater", 2, 1f, 0)]
        public void AdWeightShowsOnePerWholeUnit(string setup, int pushes, float weight, int ads)
        {
            var s = Fresh();
            if (setup.Contains("removed")) AMan.setD();
            if (setup.Contains("reset")) AMan.resetD();
            AMan.is_cheatter = setup.Contains("cheater");
            // With weight 0.67, two pushes sum to 1.34, showing one ad and keeping 0.34; a third
            // push reaches 1.01 for a second ad; three pushes of 0.33 reach only 0.99, so none.
            for (int i = 0; i < pushes; i++) AMan.push(weight);
            Assert.Equal(ads.ToString(), s.See("ads shown"));
        }
    }
}
