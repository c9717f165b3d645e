using Xunit;

namespace SydaTia.Game.Tests
{
    public class JobTests
    {
        [Fact]
        public void StartShowsTheHudAndASecondStartKeepsTheProgress()
        {
            var game = new GameRun();
            string first = game.Play("wait 10", "show UIRoot/TopTitlePanel", "key F1", "wait 2", "show UIRoot/TopTitlePanel");
            Assert.Contains("m_MoneyText \"30\"", first);
            Assert.Contains("m_LevelText \"1\"", first);
            Assert.Contains("GamingPanel", game.Play("wait 1", "show UIRoot"));
        }
    }
}
