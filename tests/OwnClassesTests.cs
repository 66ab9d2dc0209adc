// The game's classes that were missing from its first files, doing their job as their callers use them.
using Xunit;

public class OwnClassesTests
{
	// MyTypewriterEffect, added by TipsController to the loading screen's tip label: the tip of data/ is typed
	// out a character at a time, then the effect removes itself.
	[Fact]
	public void LoadingTipIsTypedOut()
	{
		using (var run = new GameRun())
		{
			Assert.True(run.Until(() => run.Find("Tips/Label") != null));
			UILabel tip = run.Find("Tips/Label").GetComponent<UILabel>();
			Assert.True(run.Until(() => tip.text.Length == 1 && tip.GetComponent<MyTypewriterEffect>() != null), "no tip typed");
			string first = tip.text;
			Assert.True(run.Until(() => tip.GetComponent<MyTypewriterEffect>() == null), "the typing never ended");
			Assert.Contains(tip.text, LoadData.mIns.Tips);
			Assert.StartsWith(first, tip.text);
		}
	}
}
