using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Issue 2: opening, player data, menu fade, language.</summary>
public class StartTests : GameTest
{
    [Fact]
    public void OpeningFadesThePictureInAndOutThenLoadsTheMenu()
    {
        Start();
        Assert.Equal("op", Application.loadedLevelName);
        Run("frames 45");
        float alpha = Find("OpPicture").GetComponent<CanvasGroup>().alpha;
        Assert.InRange(alpha, 0.1f, 0.99f);
        Run("frames 50");
        Assert.Equal(1f, Find("OpPicture").GetComponent<CanvasGroup>().alpha);
        Run("frames 30");
        Assert.InRange(Find("OpPicture").GetComponent<Image>().color.a, 0.01f, 0.99f);
        Run("frames 40");
        Assert.Equal("menu", Application.loadedLevelName);
    }
}
