using Core.Audio;
using Core.Utils;

public class SoundManager : MonoSingleton<SoundManager>
{
    /// <summary>
    /// Each action plays the clip of the same name.
    /// </summary>
    public enum ACTION
    {
        SUGMERGE,
        TIMEOUT,
        BOOST,
        BOOST_PERFECT,
        BOOST_GREAT,
        BOOST_GOOD,
        BOOST_OK,
        UPGRADE,
        NEW_FISH_SPARKLY
    }

    public void PerformAction(ACTION action, float volume)
    {
        AudioManager.Instance.PlayOneShot(action.ToString(), volume);
    }
}
