using Xunit;
using UnityEngine;

public class IntroTests : GameTest
{
	[Fact]
	public void TapToContinueOpensChapterSelect()
	{
		Boot();
		Run("tap Intro.TapToContinue");
		Assert.True(SceneLoaded("ChapterSelect"));
		Assert.Equal(GameStates.CHAPTER_SELECT, RALVENIXGameConstants.gameState);
	}
}
