/*
 * Starts the app, runs 1.5 s of frames and checks the first screen: the enter-game panel alone,
 * exactly one audio source on Main playing the menu music at full volume, an app-start analytics
 * view and no exceptions.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Harness;

public class StartTests
{
    [Fact]
    public void StartOpensTheMenuWithMusicAndReportsTheView()
    {
        Start();
        Run(1.5f);

        Assert.True(Shown("Main/UserInterface/EnterGamePanel"));
        Assert.False(Shown("Main/UserInterface/CitySelectPanel"));
        Assert.False(Shown("Main/Game"));
        AudioSource music = Find("Main").GetComponents<AudioSource>().Single(s => s.isPlaying);
        Assert.Equal("menu_music", music.clip.name);
        Assert.Equal(1f, music.volume, 3);
        Assert.Contains("view App Start", Analytics);
        Assert.Empty(Exceptions);
    }
}
