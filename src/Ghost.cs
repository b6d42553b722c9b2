/*
 * Drives one ghost sprite between seven anchor objects in a scene run by S2Manager. StartRun
 * places a still ghost at an anchor and picks its animation from s2m.d.OBJLV, or hides it;
 * StartAll, StartAll2 and StartAll3 play fixed sequences, and StartAll2 reports its end to
 * s2m.EndAnim2. While the timer is positive, Update counts it down and then calls StartAction,
 * which picks a random pattern: stand at an anchor, or walk between two. Update moves a walking
 * ghost until it reaches its target, then stops it and restarts the timer, so once started the
 * cycle repeats by itself.
 */
using UnityEngine;

public class Ghost : MonoBehaviour {
    public S2Manager s2m;

    public GameObject gAnc1;
    public GameObject gAnc2;

    public GameObject gAnc3;
    public GameObject gAnc4;

    public GameObject gAnc5;

    public GameObject gAnc6;
    public GameObject gAnc7;

    /// <summary>
    /// Only RUN makes Update move the ghost; INIT and STOP both leave it in place.
    /// </summary>
    public G_STATE g_state;

    public enum G_STATE {
        INIT,
        RUN,
        STOP
    }

    /// <summary>
    /// Destination for the RUN state. Update compares the position to it exactly, which works
    /// because MoveTowards lands on the target rather than overshooting it.
    /// </summary>
    public Vector3 targetPos;
    /// <summary>
    /// Units per second; MoveGhost sets it to 100 every time it starts a walk.
    /// </summary>
    public float speed;

    public SsSprite _ghost;

    /// <summary>
    /// Seconds until the next StartAction; zero or less means nothing is scheduled. It only counts
    /// down while the object is active, because Unity skips Update on inactive objects.
    /// </summary>
    public float timer;
    /// <summary>
    /// Last pattern chosen by StartAction, from 0 to 9; after pattern 4 the next one is always 5.
    /// </summary>
    public int myPtn = 0;

    // Update is called once per frame
    void Update() {


        // With speed 100 and a 60 fps frame, each step moves the ghost about 1.67 units toward
        // targetPos.
        if (g_state == G_STATE.RUN) {
            transform.position = Vector3.MoveTowards(transform.position, targetPos, Time.deltaTime * speed);

            // On arrival the ghost takes the r_stop pose and STOP ends the movement; StartTimer(1)
            // schedules the next action 1 to 8 seconds later.
            if (transform.position == targetPos) {
                if (myPtn == 6) {
                    StopTreeGhost();
                } else {
                    StopTreeGhost();
                }
                StartTimer(1);
            }
        }

        // The countdown also runs in the STOP state, so a standing ghost moves on to a new pattern
        // once the timer expires.
        if (timer > 0) {
            timer = timer - Time.deltaTime;
            if (timer <= 0) {
                StartAction();
            }
        }
    }

    /// <summary>
    /// Each Stop method sets STOP, swaps the animation, rewinds it to frame 0 and sets its end
    /// callback before playing, so no earlier callback stays attached.
    /// </summary>
    public void StopRainGhost() {

        g_state = G_STATE.STOP;

        _ghost.Animation = s2m.a.c_rain;

        _ghost.AnimFrame = 0;
        _ghost.StartFrame = 0;
        _ghost.PlayCount = 0;
        _ghost.AnimationFinished = null;
        _ghost.Play();
    }

    public void StopTreeGhost() {

        g_state = G_STATE.STOP;

        _ghost.Animation = s2m.a.r_stop;

        _ghost.AnimFrame = 0;
        _ghost.StartFrame = 0;
        _ghost.PlayCount = 0;
        _ghost.AnimationFinished = null;
        _ghost.Play();
    }

    public void StopSofaGhost() {

        g_state = G_STATE.STOP;

        _ghost.Animation = s2m.a.r_sofa;

        _ghost.AnimFrame = 0;
        _ghost.StartFrame = 0;
        _ghost.PlayCount = 0;
        _ghost.AnimationFinished = null;
        _ghost.Play();
    }

    /// <summary>
    /// Sets the x and y scale back to 1 and keeps z, undoing any scale set earlier; the car, baby
    /// and All variants do the same.
    /// </summary>
    public void StopBabyPear() {

        transform.localScale = new Vector3(1, 1, transform.localScale.z);

        g_state = G_STATE.STOP;

        _ghost.Animation = s2m.a.LoadGhostPear();

        _ghost.AnimFrame = 0;
        _ghost.StartFrame = 0;
        _ghost.PlayCount = 0;
        _ghost.AnimationFinished = null;
        _ghost.Play();
    }

    public void StopBabyBaby() {

        transform.localScale = new Vector3(1, 1, transform.localScale.z);

        g_state = G_STATE.STOP;

        _ghost.Animation = s2m.a.LoadGhostBaby();

        _ghost.AnimFrame = 0;
        _ghost.StartFrame = 0;
        _ghost.PlayCount = 0;
        _ghost.AnimationFinished = null;
        _ghost.Play();
    }

    public void StopGhostCar() {

        transform.localScale = new Vector3(1, 1, transform.localScale.z);

        g_state = G_STATE.STOP;

        _ghost.Animation = s2m.a.LoadGhostCar();

        _ghost.AnimFrame = 0;
        _ghost.StartFrame = 0;
        _ghost.PlayCount = 0;
        _ghost.AnimationFinished = null;
        _ghost.Play();
    }

    public void StopGhostCar2() {

        transform.localScale = new Vector3(1, 1, transform.localScale.z);

        g_state = G_STATE.STOP;

        _ghost.Animation = s2m.a.LoadGhostCar2();

        _ghost.AnimFrame = 0;
        _ghost.StartFrame = 0;
        _ghost.PlayCount = 0;
        _ghost.AnimationFinished = null;
        _ghost.Play();
    }

    public void StopGhostCarAndBaby() {

        transform.localScale = new Vector3(1, 1, transform.localScale.z);

        g_state = G_STATE.STOP;

        _ghost.Animation = s2m.a.LoadGhostCarBaby();

        _ghost.AnimFrame = 0;
        _ghost.StartFrame = 0;
        _ghost.PlayCount = 0;
        _ghost.AnimationFinished = null;
        _ghost.Play();
    }

    public void StopGhostAll() {

        transform.localScale = new Vector3(1, 1, transform.localScale.z);

        g_state = G_STATE.STOP;

        _ghost.Animation = s2m.a.LoadGhostAll();

        _ghost.AnimFrame = 0;
        _ghost.StartFrame = 0;
        _ghost.PlayCount = 0;
        _ghost.AnimationFinished = null;
        _ghost.Play();
    }

    /// <summary>
    /// Plays once (PlayCount 1), and when the sprite reports the end, EndAnim2Notice passes it on
    /// to s2m.EndAnim2.
    /// </summary>
    public void StopGhostAll2() {

        transform.localScale = new Vector3(1, 1, transform.localScale.z);

        g_state = G_STATE.STOP;

        _ghost.Animation = s2m.a.LoadGhostAll2();

        _ghost.AnimFrame = 0;
        _ghost.StartFrame = 0;
        _ghost.PlayCount = 1;
        _ghost.AnimationFinished = EndAnim2Notice;
        _ghost.Play();
    }

    /// <summary>
    /// Also plays once, but with no end callback.
    /// </summary>
    public void StopGhostAll3() {

        transform.localScale = new Vector3(1, 1, transform.localScale.z);

        g_state = G_STATE.STOP;

        _ghost.Animation = s2m.a.LoadGhostAll3();

        _ghost.AnimFrame = 0;
        _ghost.StartFrame = 0;
        _ghost.PlayCount = 1;
        _ghost.AnimationFinished = null;
        _ghost.Play();
    }

    /// <summary>
    /// Matches the sprite callback signature; the sprite argument is ignored.
    /// </summary>
    public void EndAnim2Notice(SsSprite sp) {
        s2m.EndAnim2();
    }

    public void EndAnim3Notice(SsSprite sp) {
        s2m.EndAnim3();
    }

    /// <summary>
    /// Starts a walk toward targetPos, which callers set first. The walk animation depends on x
    /// alone: a target to the right gets r_walk_left, and any other target, equal x included, gets
    /// r_walk_right.
    /// </summary>
    public void MoveGhost() {

        g_state = G_STATE.RUN;

        speed = 100;

        if (targetPos.x > transform.position.x) {
            _ghost.Animation = s2m.a.r_walk_left;
        } else {
            _ghost.Animation = s2m.a.r_walk_right;
        }

        _ghost.AnimFrame = 0;
        _ghost.StartFrame = 0;
        _ghost.PlayCount = 0;
        _ghost.AnimationFinished = null;
        _ghost.Play();
    }

    /// <summary>
    /// Float Random.Range includes both ends, so StartTimer(5) gives a delay of 5 to 8 seconds.
    /// </summary>
    public void StartTimer(float min) {
        timer = Random.Range(min, 8);
    }

    /// <summary>
    /// Patterns 0 and 1 teleport to gAnc6 or gAnc7 and stand for 5 to 8 seconds. Patterns 2, 3 and
    /// 6 to 9 teleport to one anchor and walk to another. Pattern 4 walks from gAnc3 to gAnc4, and
    /// the next call takes pattern 5, which walks back to gAnc3 from where the ghost stands,
    /// without teleporting.
    /// </summary>
    public void StartAction() {

        if (myPtn == 4) {
            myPtn = 5;
        } else {
            // Integer Random.Range leaves out the upper bound, giving 0 through 9, so any branch
            // below can be picked.
            myPtn = Random.Range(0, 10);
        }

        if (myPtn == 0) {
            transform.position = gAnc6.transform.position;
            StopTreeGhost();
            StartTimer(5);
        } else if (myPtn == 1) {
            transform.position = gAnc7.transform.position;
            StopTreeGhost();
            StartTimer(5);
        } else if (myPtn == 2) {
            transform.position = gAnc1.transform.position;
            targetPos = gAnc2.transform.position;
            MoveGhost();
        } else if (myPtn == 3) {
            transform.position = gAnc2.transform.position;
            targetPos = gAnc1.transform.position;
            MoveGhost();
        } else if (myPtn == 4) {
            transform.position = gAnc3.transform.position;
            targetPos = gAnc4.transform.position;
            MoveGhost();
        } else if (myPtn == 5) {
            targetPos = gAnc3.transform.position;
            MoveGhost();
        } else if (myPtn == 6) {
            transform.position = gAnc2.transform.position;
            targetPos = gAnc7.transform.position;
            MoveGhost();
        } else if (myPtn == 7) {
            transform.position = gAnc7.transform.position;
            targetPos = gAnc2.transform.position;
            MoveGhost();
        } else if (myPtn == 8) {
            transform.position = gAnc1.transform.position;
            targetPos = gAnc3.transform.position;
            MoveGhost();
        } else if (myPtn == 9) {
            transform.position = gAnc3.transform.position;
            targetPos = gAnc1.transform.position;
            MoveGhost();
        }
    }

    /// <summary>
    /// Clears any pending action, so the ghost keeps its placed pose until something calls
    /// StartTimer.
    /// </summary>
    public void StartRun() {

        timer = 0;

        // Below level 6 nothing changes here. From 6 up the ghost is shown and levels 10 to 18
        // place it; levels 6 to 9 and anything above 18 go to StopRun, which hides it again. For
        // example, OBJLV 13 puts it at gAnc5 with the sofa animation.
        if (s2m.d.OBJLV >= 6) {
            gameObject.SetActive(true);

            if (s2m.d.OBJLV == 10 || s2m.d.OBJLV == 11) {
                transform.position = gAnc7.transform.position;
                StopTreeGhost();
            } else if (s2m.d.OBJLV == 12) {
                transform.position = gAnc6.transform.position;
                StopTreeGhost();
            } else if (s2m.d.OBJLV == 13) {
                transform.position = gAnc5.transform.position;
                StopSofaGhost();
            } else if (s2m.d.OBJLV == 14) {
                transform.position = gAnc4.transform.position;
                StopBabyPear();
            } else if (s2m.d.OBJLV == 15) {
                transform.position = gAnc4.transform.position;
                StopBabyBaby();
            } else if (s2m.d.OBJLV == 16) {
                transform.position = gAnc3.transform.position;
                StopGhostCar();
            } else if (s2m.d.OBJLV == 17) {
                transform.position = gAnc3.transform.position;
                StopGhostCarAndBaby();
            } else if (s2m.d.OBJLV == 18) {
                transform.position = gAnc2.transform.position;
                StopGhostCar2();
            } else {
                StopRun();
            }
        }
    }

    /// <summary>
    /// Unlike StartAll2 and StartAll3, this activates the object and moves it to gAnc2 first; the
    /// other two keep the current position.
    /// </summary>
    public void StartAll() {
        gameObject.SetActive(true);
        transform.position = gAnc2.transform.position;
        StopGhostAll();
    }

    public void StartAll2() {
        StopGhostAll2();
    }

    public void StartAll3() {
        StopGhostAll3();
    }

    /// <summary>
    /// Returns to INIT and parks at gAnc1 before hiding, so a later SetActive(true) shows the ghost
    /// there. The timer is left as it is.
    /// </summary>
    public void StopRun() {
        g_state = G_STATE.INIT;
        transform.position = gAnc1.transform.position;
        gameObject.SetActive(false);
    }


    /// <summary>
    /// Pauses the sprite before hiding; Active shows the object again and calls Play.
    /// </summary>
    public void Inactive() {
        _ghost.Pause();
        gameObject.SetActive(false);
    }

    public void Active() {
        gameObject.SetActive(true);
        _ghost.Play();
    }

}
