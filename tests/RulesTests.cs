/*
 * Checks game rules with no riding: timer formatting, level number storage, completion percentages
 * and the spending of coins to unlock a level.
 */
using Xunit;
using static Tests.Play;

namespace Tests
{
    public class RulesTests
    {
        [Theory]
        [InlineData(12.96f, "0:13.0")]
        [InlineData(12.94f, "0:12.9")]
        [InlineData(59.96f, "1:00.0")]
        [InlineData(75.5f, "1:15.5")]
        public void TimerShowsRoundedTenthsCarryingIntoSeconds(float seconds, string shown)
        {
            // 12.96 rounds to 13.0. 59.96 rounds to 60.0, which carries into the minutes as
            // "1:00.0", not "0:60.0".
            Assert.Equal(shown, Races.formatTimeForTimer(seconds));
        }

        [Theory]
        [InlineData(0)]
        [InlineData(3)]
        public void LevelNumberComesBackAsStored(int level)
        {
            Fresh();
            // Fresh has set the level to 21, so getting 0 or 3 back comes from this setter.
            LevelsManager.setLevelNumber(level);
            Assert.Equal(level, LevelsManager.getLevelNb());
        }

        // Level 1 counts 20 challenges (60 medals); all levels 77 (231 medals).
        [Fact]
        public void CompletionCountsMedalsOverThreePerChallenge()
        {
            Fresh();
            LevelsManager.setMedal(1, GAME_TYPE.RACE, 0, 3);
            LevelsManager.setMedal(1, GAME_TYPE.RACE, 3, 3);
            LevelsManager.setMedal(1, GAME_TYPE.COLLECT_BIKE_LETTERS, 3, 1);
            // Two race golds are 6 of 12 race medals, so level 1 has four races. Adding the letter
            // medal gives 7 medals: 7/60 of the level and 7/231 overall.
            Assert.Equal(50f, LevelsManager.getLevelCompletionByGame(1, GAME_TYPE.RACE));
            Assert.Equal(700f / 60f, LevelsManager.getLevelCompletion(1), 4);
            Assert.Equal(700f / 231f, LevelsManager.getTotalCompletion(), 4);
            Assert.Equal(0f, LevelsManager.getLevelCompletion(0));
        }

        [Theory]
        [InlineData(2450, 1, true, 0)]
        [InlineData(2449, 1, false, 2449)]
        [InlineData(9000, 3, true, 850)]
        public void UnlockSpendsThePriceOnlyWhenTheBalanceCoversIt(int balance, int level, bool done, int left)
        {
            Fresh();
            CritV.sgmdb(balance);
            // Level 1 costs 2450, so 2449 fails and leaves the balance untouched. Level 3 costs
            // 9000 − 850 = 8150.
            Assert.Equal(done, LevelsManager.tryToUnlockLevel(LevelsManager.getLevelPrice(level)));
            Assert.Equal(left, Balance());
        }
    }
}
