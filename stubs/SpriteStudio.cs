// Stand-in for the SpriteStudio plug-in (SsSprite, SsAnimation, SsAssetDatabase): a sprite plays its
// animation's frames in time; nothing is drawn.
using UnityEngine;

/// <summary>An animation: its frames and their rate.</summary>
public class SsAnimation : ScriptableObject
{
    public int frames = 30;
    public int FPS = 30;
}

public class SsAssetDatabase : ScriptableObject { }

/// <summary>
/// Plays its animation on Update while active, from AnimFrame between StartFrame and EndFrame, at
/// the animation's rate times Speed. PlayCount 0 loops; N plays N times, then calls
/// AnimationFinished once.
/// </summary>
public class SsSprite : MonoBehaviour
{
    public delegate void AnimationCallback(SsSprite sprite);

    SsAnimation _animation;
    public float AnimFrame;
    public float StartFrame;
    public float EndFrame;
    public int PlayCount;
    public float Speed = 1;
    public bool hFlip;
    public AnimationCallback AnimationFinished;
    bool playing;
    int played;

    public bool IsPlaying() { return playing; }

    /// <summary>Setting it resets the frames to the new animation's; playing goes on.</summary>
    public SsAnimation Animation
    {
        get { return _animation; }
        set
        {
            _animation = value;
            AnimFrame = StartFrame = 0;
            EndFrame = value == null ? 0 : value.frames - 1;
        }
    }

    public void Play()
    {
        playing = true;
        played = 0;
    }

    public void Pause() { playing = false; }

    void Update()
    {
        if (!playing || _animation == null) return;
        AnimFrame += _animation.FPS * Speed * Time.deltaTime;
        if (AnimFrame <= EndFrame + 1) return;
        played++;
        if (PlayCount != 0 && played >= PlayCount)
        {
            AnimFrame = EndFrame;
            playing = false;
            if (AnimationFinished != null) AnimationFinished(this);
        }
        else AnimFrame = StartFrame;
    }
}
