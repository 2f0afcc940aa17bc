using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Splash, back key, music, more games, sharing and the small scene scripts.
/// </summary>
public class MenuTests : SceneTest
{
    [Fact]
    public void SplashLoadsSceneOneAtOnceOrAfterTheFade()
    {
        Script<SplashScript>(Make("Splash", 0, 0));
        Host.Frame();
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);

        SceneManager.LoadScene(0);
        new GameObject("Main Camera").AddComponent<Camera>();
        var fadePanel = Make("FadePanel", 0, 0);
        var fade = Make("Fade", 0, 0, parent: fadePanel).AddComponent<Animator>();
        Script<FadePanel>(fadePanel);
        Script<splashGo>(Make("Splash", 0, 0));
        Host.Frame();
        Assert.True(fade.GetBool("FadeIn"));
        Host.Frame(30);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Host.Frame(2);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
    }
}
