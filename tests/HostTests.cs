// Tests of the start (host/): a scene built from its table wakes its controllers, and they run their frames.
using System.Reflection;
using Host;
using UnityEngine;
using Xunit;

public class HostTests
{
	[Fact]
	public void FirstSceneFromTheTableRunsTheLoadingScreen()
	{
		using (var run = new GameRun())
		{
			Assert.True(run.Until(() => TipsText().Length > 0));
			GameObject loading = run.Find("UI Root (2D)/Camera/Anchor/Panel/Loading");

			Assert.Equal("LOGO2", Application.loadedLevelName);
			LoadingSlider slider = Assert.Single(loading.GetComponents<LoadingSlider>());
			LoadingLogin login = Assert.Single(loading.GetComponents<LoadingLogin>());
			// LoadingSlider: the download reached 100 %, so the start button shows and the bar goes.
			Assert.True(slider.butgo.activeSelf);
			Assert.False(slider.slider.gameObject.activeSelf);
			// LoadingLogin: started (it holds DontDestory's LoadData) and hid its tip once the server list came.
			Assert.Same(LoadData.mIns, typeof(LoadingLogin).GetField("loadData", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(login));
			Assert.False(login.m_ugoTip.activeSelf);
			// TipsController: its coroutine put one of the tips from data/Tips on the label.
			Assert.Contains(TipsText(), LoadData.mIns.Tips);
		}
	}

	static string TipsText()
	{
		return TipsController.mIns == null ? "" : TipsController.mIns.labelTip.text;
	}
}
