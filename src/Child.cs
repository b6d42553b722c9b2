/*
 * Drives one animated character for S2Manager. Each manager call sets a state, a target position,
 * a speed and a sprite clip. Every frame, Update calls Action, which moves the character toward
 * destPos in the MOVE, COLLECT and EVENT_LAX states. On arrival it reports back through a
 * different S2Manager notice for each state. Stop is the exception: it plays a one-shot pose and
 * reports EndActionNotice through the clip's finish callback. Which clip plays, and some speeds,
 * depend on myIndex and on s2m.d.OBJLV, so the same call can look different at different object
 * levels.
 */
using UnityEngine;

public class Child : GameAbstruct {

    /// <summary>
    /// The sprite every action method reconfigures: each sets Animation, rewinds AnimFrame and
    /// StartFrame to 0, sets PlayCount and AnimationFinished, and calls Play.
    /// </summary>
    public SsSprite _child;
    public SsAssetDatabase _ssDb;

    public GameObject basePos;

    /// <summary>
    /// Sent back in every S2Manager notice so the manager knows which child reported, and also
    /// picks animations: indices 0 and 1 have OBJLV-specific clips, and c_default is indexed by it.
    /// </summary>
    public int myIndex;

    public S2Manager s2m;

    enum STATE
    {
        STOP = 0,
        MOVE,
        COLLECT,
        MAKE,
        EVENT_LAX,
        EVENT_FORCE
    };

    /// <summary>
    /// Picks the branch of Action that runs each frame; STOP, MAKE and EVENT_FORCE leave the
    /// position alone.
    /// </summary>
    private STATE state;

    /// <summary>
    /// (0,0,0) doubles as "not yet captured"; Init replaces it with the first spawn position, and
    /// ForcedStop and RainAction snap back to it.
    /// </summary>
    public Vector3 defaultPos = new Vector3(0, 0, 0);


    public bool _worker;

    // Use this for initialization
    void Awake()
    {
        // Clears any inspector value so the first Init always captures defaultPos.
        defaultPos.x = 0;
        defaultPos.y = 0;
        defaultPos.z = 0;
    }
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        Action();
    }

    public Vector3 destPos;
    public float speed;

    public void Action()
    {
        if (state == STATE.STOP)
        {
        }
        else if (state == STATE.MOVE)
        {
            // MoveTowards advances at most Time.deltaTime * speed without overshooting; at speed
            // 100 and a 0.02 s frame that is 2 units per frame.
            this.transform.position = Vector3.MoveTowards(this.transform.position, destPos, Time.deltaTime * speed);
            // Exact equality is reachable because MoveTowards lands on destPos. State isn't
            // changed here, so the notice is raised every frame until the manager calls another
            // action.
            if (this.transform.position == destPos)
            {
                s2m.EndActionNotice(myIndex);
            }
        }
        else if (state == STATE.COLLECT)
        {
            this.transform.position = Vector3.MoveTowards(this.transform.position, destPos, Time.deltaTime * speed);
            if (this.transform.position == destPos)
            {
                // A COLLECT arrival raises FadeNotice instead of EndActionNotice.
                s2m.FadeNotice(myIndex);
            }
        }
        else if (state == STATE.MAKE)
        {

        }
        else if (state == STATE.EVENT_LAX)
        {
            this.transform.position = Vector3.MoveTowards(this.transform.position, destPos, Time.deltaTime * speed);
            if (this.transform.position == destPos)
            {
                // Both EventLax and CollectEnd put the child in this state, so both end with
                // ArriveTargetNotice.
                s2m.ArriveTargetNotice(myIndex);
            }
        }
        else if (state == STATE.EVENT_FORCE)
        {
        }
    }

    public void Init(int index, Vector3 pos)
    {
        state = STATE.STOP;
        myIndex = index;
        this.transform.position = pos;
        // defaultPos is taken only from the first Init. For example, Init(0,(10,5,0)) then
        // Init(0,(20,5,0)) leaves defaultPos at (10,5,0). A spawn at (0,0,0) leaves the sentinel
        // in place, so the next Init captures instead.
        if(defaultPos.x==0 && defaultPos.y== 0 && defaultPos.z == 0)
        {
            defaultPos = pos;
        }
    }

    public void Stop()
    {
        _child.hFlip = false;
        state = STATE.STOP;
        // The first matching test wins. The special poses apply only to index 0 at OBJLV 14–17 and
        // index 1 at OBJLV 16 or 18; all other cases fall through to the random choice.
        if (myIndex == 0 && s2m.d.OBJLV == 14)
        {
            _child.Animation = s2m.a.r_stop;
        }
        else if (myIndex == 0 && (s2m.d.OBJLV == 15 || s2m.d.OBJLV == 16))
        {
            _child.Animation = s2m.a.r_wait;
        }
        else if (myIndex == 0 && s2m.d.OBJLV == 17)
        {
            _child.Animation = s2m.a.LoadRabitDown();
        }
        else if (myIndex == 1 && s2m.d.OBJLV == 16)
        {
            _child.Animation = s2m.a.LoadBabyStop1();
        }
        else if (myIndex == 1 && s2m.d.OBJLV == 18)
        {
            _child.Animation = s2m.a.LoadBabyStop2();
        }
        else
        {
            // One time in three the per-child default pose is shown; otherwise one of the c_stop
            // entries is picked (the int Range upper bound is exclusive).
            if (Random.Range(0, 3) == 0)
            {
                _child.Animation = s2m.a.c_default[myIndex];
            }
            else
            {
                _child.Animation = s2m.a.c_stop[Random.Range(0, S2Animations.C_STOP_MAX)];
            }
        }
        _child.AnimFrame = 0.0f;
        _child.StartFrame = 0.0f;
        // Unlike the walking actions, this clip plays once, and CallBackStop raises
        // EndActionNotice when it finishes, so a stop ends by time, not by position.
        _child.PlayCount = 1;
        _child.AnimationFinished = this.CallBackStop;
        _child.Play();
    }

    public void ForcedStop()
    {
        // The snap comes first, so the pose plays at defaultPos.
        transform.position = defaultPos;
        Stop();
    }

    public void CallBackStop(SsSprite s)
    {
        s2m.EndActionNotice(myIndex);
    }

    public void Move(Vector3 dest)
    {
        state = STATE.MOVE;
        destPos = dest;
        // 100 is the speed unless an OBJLV-specific clip below overrides it, e.g. 5 for index 0 at
        // OBJLV 17.
        speed = 100;

        _child.hFlip = false;
        // A destination with greater x selects the *L/_left clips; equal x counts as the other
        // direction.
        if (destPos.x > transform.position.x)
        {
            if (myIndex == 0 && s2m.d.OBJLV == 14)
            {
                _child.Animation = s2m.a.LoadRabitWalkL();
                speed = 30;
            }
            else if (myIndex == 0 && (s2m.d.OBJLV == 15 || s2m.d.OBJLV == 16))
            {
                _child.Animation = s2m.a.LoadRabitWalkL2();
                speed = 20;
            }
            else if (myIndex == 0 && s2m.d.OBJLV == 17)
            {
                _child.Animation = s2m.a.LoadRabitWalk3();
                speed = 5;
            }
            else if (myIndex == 1 && s2m.d.OBJLV == 16)
            {
                _child.Animation = s2m.a.LoadBabyWalkL();
                speed = 40;
            }
            else if (myIndex == 1 && s2m.d.OBJLV == 18)
            {
                _child.Animation = s2m.a.LoadBabyWalk2();
                speed = 25;
            }
            else
            {
                _child.Animation = s2m.a.c_walk_left;
            }
        }
        else
        {
            if (myIndex == 0 && s2m.d.OBJLV == 14)
            {
                _child.Animation = s2m.a.LoadRabitWalkR();
                speed = 30;
            }
            else if (myIndex == 0 && (s2m.d.OBJLV == 15 || s2m.d.OBJLV == 16))
            {
                _child.Animation = s2m.a.LoadRabitWalkR2();
                speed = 20;
            }
            else if (myIndex == 0 && s2m.d.OBJLV == 17)
            {
                _child.Animation = s2m.a.LoadRabitWalk3();
                // This case has one clip for both directions, mirrored with hFlip when heading to
                // smaller x. The same applies to the two index-1 cases below.
                _child.hFlip = true;
                speed = 5;
            }
            else if (myIndex == 1 && s2m.d.OBJLV == 16)
            {
                _child.Animation = s2m.a.LoadBabyWalkL();
                _child.hFlip = true;
                speed = 40;
            }
            else if (myIndex == 1 && s2m.d.OBJLV == 18)
            {
                _child.Animation = s2m.a.LoadBabyWalk2();
                _child.hFlip = true;
                speed = 25;
            }
            else
            {
                _child.Animation = s2m.a.c_walk_right;
            }
        }
        _child.AnimFrame = 0.0f;
        _child.StartFrame = 0.0f;
        // No finish callback: arrival is detected in Action by position, not by the clip ending.
        _child.PlayCount = 0;
        _child.AnimationFinished = null;
        _child.Play();
    }

    /// <summary>
    /// anim C_LADDER plays the ladder clip whatever the direction. On arrival FadeNotice is raised rather
    /// than EndActionNotice.
    /// </summary>
    public void Collect(Vector3 dest,int anim,float s)
    {
        // Re-enabled first because CollectStart, EventLaxStart or DoInactive may have deactivated
        // the object.
        gameObject.SetActive(true);
        state = STATE.COLLECT;
        destPos = dest;
        speed = s;

        _child.hFlip = false;
        // Here speed comes from the caller, not from OBJLV.
        if (anim == S2Animations.C_LADDER)
        {
            _child.Animation = s2m.a.c_ladder;
        }
        else
        {
            if (destPos.x > transform.position.x)
            {
                _child.Animation = s2m.a.c_walk_left;
            }
            else
            {
                _child.Animation = s2m.a.c_walk_right;
            }
        }
        _child.AnimFrame = 0.0f;
        _child.StartFrame = 0.0f;
        _child.PlayCount = 0;
        _child.AnimationFinished = null;
        _child.Play();
    }

    public void CollectStart()
    {
        // Deactivating the object also stops Update, so Action doesn't run until something
        // reactivates it.
        gameObject.SetActive(false);
    }

    public void CollectEnd(Vector3 dest, float s)
    {
        gameObject.SetActive(true);
        // This enters EVENT_LAX, not COLLECT, so arrival raises ArriveTargetNotice. The ladder
        // option is not offered here.
        state = STATE.EVENT_LAX;
        destPos = dest;
        speed = s;

        _child.hFlip = false;
        if (destPos.x > transform.position.x)
        {
            _child.Animation = s2m.a.c_walk_left;
        }
        else
        {
            _child.Animation = s2m.a.c_walk_right;
        }
        _child.AnimFrame = 0.0f;
        _child.StartFrame = 0.0f;
        _child.PlayCount = 0;
        _child.AnimationFinished = null;
        _child.Play();
    }
    public void EventLax(Vector3 dest, int anim, float s)
    {
        gameObject.SetActive(true);
        // Same setup as Collect except the state, so arrival raises ArriveTargetNotice rather than
        // FadeNotice.
        state = STATE.EVENT_LAX;
        destPos = dest;
        speed = s;

        _child.hFlip = false;
        if (anim == S2Animations.C_LADDER)
        {
            _child.Animation = s2m.a.c_ladder;
        }
        else
        {
            if (destPos.x > transform.position.x)
            {
                _child.Animation = s2m.a.c_walk_left;
            }
            else
            {
                _child.Animation = s2m.a.c_walk_right;
            }
        }
        _child.AnimFrame = 0.0f;
        _child.StartFrame = 0.0f;
        _child.PlayCount = 0;
        _child.AnimationFinished = null;
        _child.Play();
    }

    public void EventLaxStart()
    {
        gameObject.SetActive(false);
    }
    public void EventForce()
    {
        // Only the state changes; Action does nothing in EVENT_FORCE, so the child holds its
        // position and current clip.
        state = STATE.EVENT_FORCE;
    }
    public void DoActive()
    {
        gameObject.SetActive(true);
    }
    public void DoInactive()
    {
        gameObject.SetActive(false);
    }

    public void RainAction()
    {
        // STOP keeps Action from moving the child while the rain clip plays at defaultPos. This
        // clip has no finish callback, so no EndActionNotice follows.
        state = STATE.STOP;
        this.transform.position = defaultPos;
        _child.Animation = s2m.a.c_rain;

        _child.AnimFrame = 0.0f;
        _child.StartFrame = 0.0f;
        _child.PlayCount = 0;
        _child.AnimationFinished = null;
        _child.Play();
    }

    public void DownAction()
    {
        state = STATE.STOP;
        // Fixed world position. The clip is the one Stop uses for index 0 at OBJLV 17.
        this.transform.position = new Vector3(185,-122,57);
        _child.hFlip = false;
        _child.Animation = s2m.a.LoadRabitDown();
        _child.AnimFrame = 0.0f;
        _child.StartFrame = 0.0f;
        _child.PlayCount = 0;
        _child.AnimationFinished = null;
        _child.Play();
    }
    public void WaitAction()
    {
        state = STATE.STOP;
        // Fixed world position. The clip is the one Stop uses for index 1 at OBJLV 18.
        this.transform.position = new Vector3(49, -164, 57);
        _child.hFlip = false;
        _child.Animation = s2m.a.LoadBabyStop2();
        _child.AnimFrame = 0.0f;
        _child.StartFrame = 0.0f;
        _child.PlayCount = 0;
        _child.AnimationFinished = null;
        _child.Play();
    }
}
