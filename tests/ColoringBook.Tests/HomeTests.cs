using UnityEngine;
using Xunit;

public class HomeTests
{
    [Fact]
    public void SoundToggleFlipsVolumeBetweenHalfAndZero()
    {
        Game.Start();
        Game.Run("click Canvas/TopPanel/SoundButton");
        Assert.Equal(0f, PlayerPrefs.GetFloat("Volume", 0.5f));
        Assert.Equal(0f, SoundSettings.BGSound.volume);
        Game.Run("click Canvas/TopPanel/SoundButton");
        Assert.Equal(0.5f, SoundSettings.BeepSound.volume);
    }
}
