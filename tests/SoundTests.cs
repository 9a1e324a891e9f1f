/*
 * Checks the Home scene's settings button, music switch and button sound, plus SoundManager's
 * rules for playing, fading and muting. After Open, tests use Source to add AudioSources under the
 * SoundManager object and assign them to SoundManager.Instance fields as needed.
 */
using UnityEngine;
using Xunit;

public class SoundTests : Play
{
    private AudioSource Source(string name, bool clip)
    {
        AudioSource source = Add<AudioSource>("SoundManager/" + name);
        // Passing false leaves the clip null, which the no-clip row of the theory uses.
        source.clip = clip ? new AudioClip() : null;
        return source;
    }

    [Fact]
    public void SettingsAndSound()
    {
        Open("Home", () =>
        {
            Add<SettingsButtonOnClick>("Canvas/Settings");
            Add<Animator>("Canvas/Home/AnimationHolder/Body/SettingsPanel");
            MusicManager music = Add<MusicManager>("Canvas/Music");
            music.music_on = Obj("Canvas/Music/On");
            music.music_off = Obj("Canvas/Music/Off");
            Add<PlayButtonSound>("Canvas/Play");
        });
        SoundManager.Instance.buttonClick = Source("ButtonClick", true);

        // Two clicks on the same button toggle the panel, firing Open and then Close.
        Host.Click(Obj("Canvas/Settings"));
        Host.Click(Obj("Canvas/Settings"));
        Assert.Equal(new[] { "Open", "Close" }, Obj("Canvas/Home/AnimationHolder/Body/SettingsPanel").GetComponent<Animator>().triggers);

        // On a fresh install the music pref is already 1 after startup.
        Assert.Equal(1, PlayerPrefs.GetInt("music"));
        Obj("Canvas/Music").GetComponent<MusicManager>().setMusic(0);
        // A frame runs before the volume and switch images are checked, since the test expects the
        // change to show only after it.
        Host.Frame();
        Assert.Equal(0f, AudioListener.volume);
        Assert.True(Obj("Canvas/Music/Off").activeSelf);
        Assert.False(Obj("Canvas/Music/On").activeSelf);
        Obj("Canvas/Music").GetComponent<MusicManager>().setMusic(1);
        Host.Frame();
        Assert.Equal(1f, AudioListener.volume);
        Assert.True(Obj("Canvas/Music/On").activeSelf);

        Host.Click(Obj("Canvas/Play"));
        Assert.True(SoundManager.Instance.buttonClick.isPlaying);
    }

    /// <summary>
    /// Rows: sound on with a clip plays; sound off does not; sound on without a clip does not.
    /// PlaySound(null) must not throw.
    /// </summary>
    [Theory]
    [InlineData(1, true, true)]
    [InlineData(0, true, false)]
    [InlineData(1, false, false)]
    public void ASoundPlaysOnlyWhenSoundIsOnAndAClipIsSet(int soundOn, bool clip, bool plays)
    {
        PlayerPrefs.SetInt("SoundOn", soundOn);
        // Music reads its own MusicOn key, which is given the same value so both sources follow
        // the row.
        PlayerPrefs.SetInt("MusicOn", soundOn);
        Open("Home", null);
        SoundManager.Instance.alert = Source("Alert", clip);
        SoundManager.Instance.gameplayMusic = Source("Music", clip);
        SoundManager.Instance.PlaySound(SoundManager.Instance.alert);
        SoundManager.Instance.PlaySound(null);
        SoundManager.Instance.Play_GameplayMusic();
        Assert.Equal(plays, SoundManager.Instance.alert.isPlaying);
        Assert.Equal(plays, SoundManager.Instance.gameplayMusic.isPlaying);
    }

    [Fact]
    public void TheMusicFadesOutToZeroThenGetsItsVolumeBack()
    {
        Open("Home", null);
        AudioSource music = SoundManager.Instance.gameplayMusic = Source("Music", true);
        SoundManager.Instance.Play_GameplayMusic();
        SoundManager.Instance.Stop_GameplayMusic();
        // After 2 seconds the music is still playing at about half volume; after 4.1 seconds it
        // has stopped and its volume is back at 1 for the next play.
        Host.Run(2f);
        Assert.True(music.isPlaying);
        Assert.InRange(music.volume, 0.4f, 0.6f);
        Host.Run(2.1f);
        Assert.False(music.isPlaying);
        Assert.Equal(1f, music.volume);
    }

    [Fact]
    public void MuteAndUnmuteEverySound()
    {
        SoundManager copy = null;
        Open("Home", () => copy = Add<SoundManager>("SoundManagerCopy"));
        // The second SoundManager is expected to be destroyed, leaving Instance as the one from
        // the health scene; Unity's == reports a destroyed object as null.
        Assert.True(copy == null);
        // Neither source is assigned to a SoundManager field, only added under its object, yet
        // both must mute, including pop, which has no clip.
        AudioSource alert = Source("Alert", true), pop = Source("PopUp", false);
        SoundManager.Instance.MuteAllSounds();
        Assert.True(alert.mute && pop.mute);
        SoundManager.Instance.UnmuteAllSounds();
        Assert.False(alert.mute || pop.mute);
    }
}
