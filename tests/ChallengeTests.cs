/*
 * Drives scripted sessions through the five challenge kinds and checks the timer, score, trick and
 * letter displays, the end panel's medal and coins, the stored medal and the balance. Each test
 * starts from Play.Fresh, which steps frames of 1/60 s unless a test sets Host.frameStep itself.
 * The tabs map to game types by the medal slots read back: 1 pump track, 2 freestyle points, 3
 * trick list, 4 letters. The theories probe each limit exactly and one step past it.
 */
using UnityEngine;
using Xunit;
using static Tests.Play;

namespace Tests
{
    public class ChallengeTests
    {
        [Fact]
        public void RaceTimesBetweenTheLinesPaysByTimeAndKeepsTheBestMedal()
        {
            // Thirty frames before the start line leave the timer blank, so it only runs once
            // "enter start" is given.
            var s = Fresh("load Esterel", "frames 30");
            Assert.Equal("", s.See("timer"));
            // 120 frames at 1/60 s between start and finish make 2.0 s, shown as "0:02.0" and well
            // inside the gold limit.
            s.Do("enter start", "frames 120", "enter finish", "frames 200");
            Assert.Equal("0:02.0", s.See("timer"));
            Assert.Equal("medal gold, 300$", s.See("end panel"));
            Assert.Equal(300, Balance());
            Assert.Equal("1", s.See("ads shown"));
            // The second run takes 3000 frames, 50 s: past gold at 40 s but within silver at 55 s.
            // It pays 200$ on top of the 300$, yet the stored medal stays 3 because only the best
            // is kept.
            s.Do("load Esterel", "enter start", "frames 3000", "enter finish", "frames 200");
            Assert.Equal("medal silver, 200$", s.See("end panel"));
            Assert.Equal(500, Balance());
            Assert.Equal(3, LevelsManager.getMedal(0, GAME_TYPE.RACE, 0));
        }

        [Fact]
        public void PumpTrackHidesAccelerateAndTurnsPedallingOff()
        {
            var s = Fresh("tab 1", "play 0", "ground both");
            Assert.Equal("hidden", s.See("accelerate button"));
            // Sixty accelerate frames with both wheels down give no drive torque and spend no
            // energy, while the timer still counts them as 1.0 s.
            s.Do("enter start", "frames 60 accelerate");
            Assert.Equal("0", s.See("drive torque"));
            Assert.Equal("100", s.See("energy"));
            Assert.Equal("0:01.0", s.See("timer"));
            s.Do("enter finish", "frames 200");
            Assert.Equal("medal gold, 300$", s.See("end panel"));
            Assert.Equal(3, LevelsManager.getMedal(0, GAME_TYPE.PUMP_AND_TRACK, 0));
            // The medal is stored under the pump track slot only; race 0 of the same level stays
            // at 0.
            Assert.Equal(0, LevelsManager.getMedal(0, GAME_TYPE.RACE, 0));
        }

        [Fact]
        public void FreestyleScoresOnlyBetweenTheLines()
        {
            // A full turn before the start line scores nothing.
            var s = Fresh("tab 2", "play 0", "turn 360 20", "frames 1");
            Assert.Equal("0 pts", s.See("points"));
            s.Do("enter start", "turn 360 20", "frames 30 superman");
            Assert.Equal("Superman 1040", s.See("tricks"));
            // 1840 is the 800 of the flip plus the 1040 of the superman. That is over bronze's
            // 1000 but under silver's 2000, hence bronze at the finish.
            s.Do("frames 40");
            Assert.Equal("1840 pts", s.See("points"));
            s.Do("enter finish", "frames 200");
            Assert.Equal("medal bronze, 100$", s.See("end panel"));
            Assert.Equal(1, LevelsManager.getMedal(0, GAME_TYPE.FREESTYLE_POINTS, 0));
        }

        [Fact]
        public void TrickListStrikesOffDoneTricksAndPaysItsGold()
        {
            var s = Fresh("tab 3", "play 0");
            Assert.Equal("No Hands, Superman", s.See("trick list"));
            // Each trick done drops off the list; once both are done the list reads "Well Done!!".
            s.Do("enter start", "frames 10 nohand", "frames 60");
            Assert.Equal("Superman", s.See("trick list"));
            s.Do("frames 10 superman", "frames 60");
            Assert.Equal("Well Done!!", s.See("trick list"));
            s.Do("enter finish", "frames 200");
            Assert.Equal("medal gold, 500$", s.See("end panel"));
            Assert.Equal(500, Balance());
            Assert.Equal(3, LevelsManager.getMedal(0, GAME_TYPE.FREESTYLE_TRICKS, 0));
        }

        [Fact]
        public void TrickListNotDonePaysNothing()
        {
            var s = Fresh("tab 3", "play 0", "enter start", "frames 10 nohand", "frames 60", "enter finish", "frames 200");
            Assert.Equal("medal none, 0$", s.See("end panel"));
            // With nothing paid the balance still reads -1, the value a fresh session starts with.
            Assert.Equal(-1, Balance());
            Assert.Equal(0, LevelsManager.getMedal(0, GAME_TYPE.FREESTYLE_TRICKS, 0));
        }

        [Fact]
        public void CollectTakesAndLightsLetters()
        {
            // Taken letters show in place and missing ones as underscores. A taken letter is gone,
            // so entering K again reports nothing active.
            var s = Fresh("tab 4", "play 1", "enter B", "enter K");
            Assert.Equal("B_K_", s.See("letters"));
            Assert.Contains("nothing active named K", s.Do("enter K"));
            s.Do("enter I", "enter E", "enter finish", "frames 200");
            Assert.Equal("medal gold, 400$", s.See("end panel"));
            Assert.Equal(3, LevelsManager.getMedal(0, GAME_TYPE.COLLECT_BIKE_LETTERS, 1));
        }

        [Theory]
        [InlineData("B I K", "silver, 250$")]
        [InlineData("I E", "bronze, 100$")]
        [InlineData("E", "none, 0$")]
        public void CollectMedalByLetterCount(string letters, string medal)
        {
            var s = Fresh("tab 4", "play 0");
            // One command per letter: three letters earn silver, two bronze, one nothing.
            foreach (string letter in letters.Split(' ')) s.Do("enter " + letter);
            s.Do("enter finish", "frames 200");
            Assert.Equal("medal " + medal, s.See("end panel"));
        }

        // Gold 40 s, silver 55 s, bronze 70 s; an eighth of a second a frame sums exactly.
        [Theory]
        [InlineData(320, "gold, 300$")]
        [InlineData(321, "silver, 200$")]
        [InlineData(440, "silver, 200$")]
        [InlineData(441, "bronze, 100$")]
        [InlineData(560, "bronze, 100$")]
        [InlineData(561, "none, 0$")]
        public void RaceTimeEqualToALimitEarnsIt(int frames, string medal)
        {
            var s = Fresh("load Esterel");
            // Set after Fresh, which resets it to 1/60. 0.125 is exact in binary, so 320 frames
            // sum to exactly 40.0 s and 321 frames to 40.125 s, just past gold. The 40 finishing
            // frames make 5 s.
            Host.frameStep = 0.125f;
            s.Do("enter start", "frames " + frames, "enter finish", "frames 40");
            Assert.Equal("medal " + medal, s.See("end panel"));
        }

        // A flip is 800 points, a manual 150 a second: bronze 1000, silver 2000, gold 3000.
        [Theory]
        [InlineData(1, 80, "bronze, 100$")]
        [InlineData(1, 79, "none, 0$")]
        [InlineData(2, 160, "silver, 200$")]
        [InlineData(2, 159, "bronze, 100$")]
        [InlineData(3, 240, "gold, 300$")]
        [InlineData(3, 239, "silver, 200$")]
        public void FreestylePointsEqualToAThresholdEarnIt(int flips, int manualFrames, string medal)
        {
            var s = Fresh("tab 2", "play 0", "enter start");
            for (int i = 0; i < flips; i++) s.Do("turn 360 20");
            // The pairs land on a threshold and one frame short of it. One flip is 800; 80 frames
            // is 4/3 s, which at 150 a second is 200, so 1000. With 79 frames the total is 997.5,
            // short of 1000. Three flips (2400) plus 240 frames (600) make 3000.
            s.Do("ground back", "frames " + (manualFrames - 1), "ground both", "enter finish", "frames 200");
            Assert.Equal("medal " + medal, s.See("end panel"));
        }

        // Level 0 interleaves races and pump tracks: R0 P0 R1 P1 R2 P2 R3, spawn i at (i + 1) x 100.
        [Theory]
        [InlineData(0, 3, "700.0")]
        [InlineData(1, 2, "600.0")]
        public void RaceOrPumpNumberPicksItsOwnConfig(int tab, int gameNb, string x)
        {
            // Tab 0 play 3 is R3, the seventh entry, so its spawn is at x = 700. Tab 1 play 2 is
            // P2, the sixth, so x = 600.
            var s = Fresh("tab " + tab, "play " + gameNb);
            Assert.Equal("riding at (" + x + ", 0.0, 0.0), turned 0", s.See("rider"));
        }
    }
}
