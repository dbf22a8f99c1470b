/*
 * Checks the menu commands: challenge lists and objectives by level and tab, unlocking with coins
 * and purchases, completion progress, the welcome bonus, skin fallback, the vehicle chooser and
 * the Android warning on Console.Error. Each test starts from Play.Fresh, and most read results
 * from the text the commands return.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;
using static Tests.Play;

namespace Tests
{
    public class MenuTests
    {
        [Fact]
        public void ChallengeListShowsTitlesAndObjectivesPerLevelAndTab()
        {
            var s = Fresh("load Menu", "tab 1");
            string list = s.Do("challenges");
            Assert.Contains("2 --- Pump track 3 --- medal 0\n    1:00s - [300$]\n    1:15s - [200$]\n    1:30s - [100$]\n", list);
            // No "\n3 " entry means level 0 has three pump tracks, numbered 0 to 2.
            Assert.DoesNotContain("\n3 ", list);
            s.Do("level 1", "tab 3");
            Assert.Contains("3 --- Trick list 4 --- medal 0\n    No Hands + Nothing + Flip - [500$]\n", s.Do("challenges"));
            s.Do("level 0", "tab 2", "play 1");
            Assert.Equal("3000pts - [300$]\n2000pts - [200$]\n1000pts - [100$]\n", s.Do("objectives"));
        }

        [Fact]
        public void CoinsUnlockALevelAndMedalsFillItsProgress()
        {
            // Ninety frames let the 1000$ welcome bonus arrive. That is short of level 1's 2450$
            // price, so the unlock fails and the level stays closed.
            var s = Fresh("load Menu", "frames 90");
            Assert.Contains("1 Whistler Trails: 0% locked, 2450$", s.Do("progress"));
            Assert.StartsWith("not enough coins", s.Do("unlock 1"));
            Assert.Contains("level locked", s.Do("level 1", "play 0"));
            SA_Singleton<AndroidInAppPurchaseManager>.instance.TestMarkPaid("get_dol_1500");
            // The purchase adds 1500$, making 2500$. The unlock then spends 2450$, leaving the 50
            // on the balance label.
            s.Do("buy get_dol_1500");
            Assert.StartsWith("unlocked Whistler Trails", s.Do("unlock 1"));
            Assert.Equal("50", s.See("balance label"));
            s.Do("play 0", "enter start", "enter finish", "frames 200", "load Menu");
            string progress = s.Do("progress");
            // One gold is 3 of level 1's 60 medals, 5%. Against all 231 medals it is 3/231, about
            // 1.3%.
            Assert.Contains("1 Whistler Trails: 5% unlocked", progress);
            Assert.Contains("total: 1.3%", progress);
        }

        [Fact]
        public void WelcomeBonusComesOnceAfterAMoment()
        {
            var s = Fresh("load Menu");
            Assert.Equal("0", s.See("balance label"));
            Assert.Equal("0", s.See("shop balance label"));
            // After 80 frames no bonus has been paid, and the balance still reads -1. By 90 frames
            // the bonus is there, and the levels panel is disabled while the bonus panel shows.
            s.Do("frames 80");
            Assert.Equal(-1, Balance());
            s.Do("frames 10");
            Assert.Equal("1000", s.See("balance label"));
            Assert.Equal("shown", s.See("bonus panel"));
            Assert.Equal("disabled", s.See("levels panel"));
            // Reloading the menu and waiting 100 frames brings no second bonus.
            s.Do("load Menu", "frames 100");
            Assert.Equal("hidden", s.See("bonus panel"));
            Assert.Equal("1000", s.See("balance label"));
            Assert.Equal("1000", s.See("shop balance label"));
        }

        // Each case unlocks one of the three chosen skins; the other two fall back to the first.
        [Theory]
        [InlineData(61001, "frame1 wheel0 pilot0")]
        [InlineData(62001, "frame0 wheel1 pilot0")]
        [InlineData(63001, "frame0 wheel0 pilot1")]
        public void ChosenSkinShowsWhenUnlockedElseTheFirstUnlocked(int unlockKey, string skins)
        {
            var s = Fresh();
            BikeSkinManager.bikeSkin = BikeSkins.BIKE_SKIN.CARBON;
            WheelSkinsManager.wheelSkin = WheelSkin.WHEEL_SKIN.GOLD;
            PilotSkinsManager.pilotSkin = PilotSkins.PILOT_SKIN.PRO;
            // Set after Fresh and before the level loads. The cases show key 61001 unlocking the
            // frame, 62001 the wheel and 63001 the pilot.
            PPEnc.setSPPI(unlockKey, 1);
            s.Do("load Esterel");
            Assert.Equal(skins, s.See("skins"));
        }

        [Fact]
        public void VehicleChooserShowsOnlyTheChosenAtTheSpawnPoint()
        {
            var s = Fresh("load Vehicles");
            // Fresh sets VehicleChoose.v2D to "ShowBike", so the bike is the one shown.
            Assert.Equal("Bike at (0.0, 2.0, 0.0)", s.See("vehicles"));
            s.Do("click Moto");
            Assert.Equal("Moto at (0.0, 2.0, 0.0)", s.See("vehicles"));
        }

        [Fact]
        public void MenuWarnsOffAndroidOnly()
        {
            var s = Fresh();
            // Fresh silences Console.Error, so it is saved here and restored in finally even if a
            // load throws.
            TextWriter before = Console.Error;
            StringWriter off = new StringWriter(), on = new StringWriter();
            try
            {
                Console.SetError(off);
                s.Do("load Menu");
                // The first load runs on the stub's default LinuxPlayer and must warn. The second,
                // on Android, must not.
                Application.platform = RuntimePlatform.Android;
                Console.SetError(on);
                s.Do("load Menu");
            }
            finally
            {
                Console.SetError(before);
            }
            Assert.Contains("Warning: The Android Native Example Scene will only work on Real Android Device", off.ToString());
            Assert.DoesNotContain("Android Native", on.ToString());
        }
    }
}
