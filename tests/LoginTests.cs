// Login: an existing own account logs in and reaches the main page.
using Xunit;

public class LoginTests
{
	[Fact]
	public void AccountLogsInToTheMainPageWithItsPlayerAndTeam()
	{
		using (var run = new GameRun())
		{
			run.LogIn();
			Assert.True(run.Sent(1));
			Assert.Equal("Tester", run.Label(GameRun.Home + "PlayerInfo/labelName"));
			Assert.Equal("30", run.Label(GameRun.Home + "PlayerInfo/labelLevel"));
			Assert.Equal("kapai_10001", run.Find(GameRun.Home + "Team/Card0/Texture_card").GetComponent<UITexture>().mainTexture.name);
		}
	}
}
