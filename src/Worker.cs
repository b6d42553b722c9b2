using UnityEngine;

/// <summary>
/// The collecting children at the collect point, shown while the others are away: StartWork when
/// the first collector arrives, EndWork when the collection ends.
/// </summary>
public class Worker : MonoBehaviour {

    public S2Manager s2m;

    public SsSprite _rope;
    public SsSprite _wood;

    public void StartWork()
    {
        gameObject.SetActive(true);
        _rope.Animation = s2m.a.c_collect_rope;
        _rope.PlayCount = 0;
        _rope.AnimationFinished = null;
        _rope.Play();
        _wood.Animation = s2m.a.c_collect_wood;
        _wood.PlayCount = 0;
        _wood.AnimationFinished = null;
        _wood.Play();
    }

    /// <summary>
    /// Plays the end of the work once, then hides.
    /// </summary>
    public void EndWork()
    {
        _rope.Animation = s2m.a.c_collect_end;
        _rope.PlayCount = 1;
        _rope.AnimationFinished = this.CallBackEnd;
        _rope.Play();
        _wood.Pause();
    }

    public void CallBackEnd(SsSprite s)
    {
        gameObject.SetActive(false);
    }
}
