/*
 * Rides sessions on Esterel and the freestyle track and checks the live numbers: lean and drive
 * torque, energy, rider pose and sound, falls and respawns, pause, tricks, camera modes, forks,
 * wheel contact, suspension knocks and the tree's cooldown. Inputs are held for a given number of
 * frames of 1/60 s, and "ground", "speed" and "turn" set the bike's state directly.
 */
using Xunit;
using static Tests.Play;

namespace Tests
{
    public class RidingTests
    {
        [Fact]
        public void RiderLeansPedalsAndBrakesWithItsSoundsAndPoses()
        {
            // With no ground set the bike is airborne, so accelerating gives no torque and spends
            // no energy.
            var s = Fresh("load Esterel", "frames 5 accelerate");
            Assert.Equal("0", s.See("drive torque"));
            Assert.Equal("100", s.See("energy"));
            // The speed is zeroed again before the lean torque is read.
            s.Do("ground both", "speed 7.5 0", "frames 5 back", "speed 0 0");
            Assert.Equal("-1.05", s.See("lean torque"));
            Assert.Equal("LEAN_BACK", s.See("pilot"));
            s.Do("frames 5 front");
            Assert.Equal("0.98", s.See("lean torque"));
            Assert.Equal("LEAN_FRONT", s.See("pilot"));
            // Sixty frames of pedalling take energy from 100 to 60. The 30 idle frames after give
            // back 9 and drop the pose and the sound to release.
            s.Do("frames 60 accelerate");
            Assert.Equal(new[] { "0.27", "60", "PEDALING", "pedaling" }, new[] { s.See("drive torque"), s.See("energy"), s.See("pilot"), s.See("sound") });
            s.Do("frames 30");
            Assert.Equal(new[] { "0", "69", "NONE", "releasing" }, new[] { s.See("drive torque"), s.See("energy"), s.See("pilot"), s.See("sound") });
            s.Do("frames 5 brake");
            Assert.Equal("True", s.See("wheels locked"));
            Assert.Equal("braking", s.See("sound"));
            // Braking locks the wheels only while it is held: one frame without it unlocks them.
            s.Do("frames 1");
            Assert.Equal("False", s.See("wheels locked"));
            SoundManager.isSoundFxEnabled = false;
            // With sound effects off the sound reads empty even while pedalling.
            s.Do("frames 1 accelerate");
            Assert.Equal("", s.See("sound"));
        }

        [Fact]
        public void SpentEnergyLocksPedallingAndRefillsOnlyAfterTheDelay()
        {
            // After 150 frames of pedalling, energy is nearly spent and the torque is cut. Twenty
            // more accelerate frames leave it at 1, and it only starts to rise by the thirtieth.
            var s = Fresh("load Esterel", "ground both", "frames 150 accelerate");
            Assert.Equal("1", s.See("energy"));
            Assert.Equal("0", s.See("drive torque"));
            s.Do("frames 20 accelerate");
            Assert.Equal("1", s.See("energy"));
            s.Do("frames 10 accelerate");
            Assert.Equal("2", s.See("energy"));
            s.Do("frames 60");
            Assert.Equal("20", s.See("energy"));
        }

        [Fact]
        public void LandingInAFigureFallsAndRespawnsAtTheLastGoodGround()
        {
            // Rolling at 6 a second for 60 frames, then 30 airborne frames of no hands, scores
            // 525.
            var s = Fresh("tab 2", "play 0", "enter start", "ground both", "speed 6 0", "frames 60", "ground none", "frames 30 nohand");
            Assert.Equal("No Hands 525", s.See("tricks"));
            // Landing with both wheels mid-trick counts as a fall and clears the trick line.
            // "norespawn" keeps the fall in place, so the respawn timing below can be checked.
            s.Do("ground both norespawn");
            Assert.StartsWith("fallen at (809.0", s.See("rider"));
            Assert.Equal("", s.See("tricks"));
            // Still fallen 160 frames after the crash, but riding again by 170. The respawn lands
            // at x 806 with points and pose reset, and the follower stays 1 ahead in x and 2.4 up.
            s.Do("frames 160");
            Assert.StartsWith("fallen", s.See("rider"));
            Assert.Equal("(810.0, 2.4, 0.0)", s.See("follower at"));
            s.Do("frames 10");
            Assert.Equal("riding at (806.0, 0.0, 0.0), turned 0", s.See("rider"));
            Assert.Equal("(807.0, 2.4, 0.0)", s.See("follower at"));
            Assert.Equal("0 pts", s.See("points"));
            Assert.Equal("NONE", s.See("pilot"));
            // Landing during a superman is a fall too.
            s.Do("frames 10 superman", "frames 5", "ground both");
            Assert.StartsWith("fallen", s.See("rider"));
        }

        [Fact]
        public void PauseFreezesTheRaceAndResumeGoesOn()
        {
            // While paused, time scale is 0, so the 60 accelerate frames move neither the timer
            // nor the energy.
            var s = Fresh("load Esterel", "ground both", "enter start", "frames 60", "pause", "frames 60 accelerate");
            Assert.Equal("0", s.See("time scale"));
            Assert.Equal("0:01.0", s.See("timer"));
            Assert.Equal("100", s.See("energy"));
            s.Do("resume", "frames 60 accelerate");
            Assert.Equal("1", s.See("time scale"));
            Assert.Equal("0:02.0", s.See("timer"));
            Assert.Equal("PEDALING", s.See("pilot"));
        }

        [Fact]
        public void FullTurnInTheAirIsAFlipAndBackWheelRidingAManual()
        {
            // A 300° turn scores nothing; the further 60° completes the flip for 800.
            var s = Fresh("tab 2", "play 0", "enter start", "turn 300 20", "frames 1");
            Assert.Equal("0 pts", s.See("points"));
            s.Do("turn 60 5", "frames 1");
            Assert.Equal("800 pts", s.See("points"));
            // The brief two-wheel contact ends the first back-wheel stretch, so the 102 reflects
            // about the last 40 frames at 150 a second. The landing then banks 800 + 102 = 902.
            s.Do("ground back", "frames 20", "ground both", "ground back", "frames 40");
            Assert.Equal("Manual 102", s.See("tricks"));
            s.Do("ground both", "frames 1");
            Assert.Equal("902 pts", s.See("points"));
        }

        [Fact]
        public void CameraModesCycleAreSavedAndFollowTheRider()
        {
            var s = Fresh("load Esterel");
            // The modes cycle CLOSER, TOP_LEFT_FAR, DEFAULT, and the choice persists over a reload
            // of the level.
            Assert.Equal("CLOSER", s.See("camera"));
            s.Do("camera next");
            Assert.Equal("TOP_LEFT_FAR", s.See("camera"));
            s.Do("camera next");
            Assert.Equal("DEFAULT", s.See("camera"));
            s.Do("camera previous", "load Esterel");
            Assert.Equal("TOP_LEFT_FAR", s.See("camera"));
            Assert.Equal("(101.3, 0.2, -4.0)", s.See("camera at"));
            // One second at 6 a second moves the rider 6 in x. The camera goes from 101.3 to
            // 107.3, and the follower sits at 107, 1 ahead of the rider.
            s.Do("speed 6 0", "frames 60", "speed 0 0", "frames 1");
            Assert.Equal("(107.3, 0.2, -4.0)", s.See("camera at"));
            Assert.Equal("(107.0, 2.4, 0.0)", s.See("follower at"));
        }

        [Fact]
        public void ForksFollowTheSuspensionsAndAimAtThem()
        {
            var s = Fresh("load Esterel", "frames 1");
            // The hard landing reports the fork at full travel; afterwards the fork is read back
            // higher, at y 0.3.
            Assert.Contains("fork at full travel: (0.5, 0.5, 0.0)", s.Do("hardlanding"));
            Assert.Equal("(0.5, 0.3, 0.0)", s.See("fork"));
            Assert.Equal("(101.0, 2.4, 0.0)", s.See("follower at"));
            s.Do("load Vehicles", "frames 1");
            Assert.Equal("(38.7, 270.0, 0.0)", s.See("bike back fork"));
            s.Do("click Moto");
            Assert.Equal("(335.0, 90.0, 0.0)", s.See("moto back fork"));
        }

        [Fact]
        public void WheelsTouchAndOnlyALongFallKnocksTheSuspension()
        {
            var s = Fresh("load Esterel", "frames 20", "ground back");
            // "back " shows the back wheel down and the front slot empty.
            Assert.Equal("back ", s.See("wheels on ground"));
            // A 20-frame fall lands both wheels with no suspension sound; after a 40-frame fall
            // the suspension sound joins in.
            s.Do("ground none", "frames 20", "hardlanding");
            Assert.Equal("back front", s.See("wheels on ground"));
            Assert.Equal("releasing", s.See("sound"));
            s.Do("ground none", "frames 40", "hardlanding");
            Assert.Equal("releasing suspension", s.See("sound"));
        }

        [Fact]
        public void TreeRustlesThenRestsForItsCooldown()
        {
            var s = Fresh("load Esterel", "enter tree");
            Assert.Equal("rustling", s.See("tree"));
            // Entered again 70 frames after rustling, the tree stays still. At 90 frames it
            // rustles again.
            s.Do("frames 70", "enter tree");
            Assert.Equal("still", s.See("tree"));
            s.Do("frames 20", "enter tree");
            Assert.Equal("rustling", s.See("tree"));
            SoundManager.isSoundFxEnabled = false;
            // With sound effects off, entering after a full cooldown leaves the tree still.
            s.Do("frames 90", "enter tree");
            Assert.Equal("still", s.See("tree"));
        }
    }
}
