// The host's part: builds in code what the engine scenes hold (the Manager scene and the
// Scenes/scene2 prefab), with every field the scripts read joined, and the scene's own art as
// blank animations and sprites. World units are screen pixels of a 640x960 phone.
using UnityEngine;

namespace Host
{
    /// <summary>
    /// Build makes the Manager and camera objects at once and only registers Scene2, which makes
    /// the whole scene2 tree; the helpers below each add one kind of part and return it.
    /// </summary>
    public static class Scene
    {
        /// <summary>
        /// Default depth for Obj; parts given their own z (60 for things, 50 for markers, 10 for
        /// the menu, 1 to 3 for the ending) differ from it.
        /// </summary>
        const float Z = 57;

        public static void Build(Options o)
        {
            // All the Manager's components sit on one object; Textures and S2Animations get the
            // same GameData as the Manager, and Textures.LoadScene2 reads its SYSTEMLANG, so d
            // must be joined before that runs.
            var manager = new GameObject("Manager");
            var m = manager.AddComponent<Manager>();
            m.d = manager.AddComponent<GameData>();
            m.s = manager.AddComponent<GameSounds>();
            m.t = manager.AddComponent<Textures>();
            m.s2a = manager.AddComponent<S2Animations>();
            m.t.d = m.d;
            m.s2a.d = m.d;
            // The phone options reach the game only through these three Manager fields.
            m.debug = o.debug;
            m.delete_all = o.deleteAll;
            m.no_ads = o.noAds;

            // The camera sits at the origin, 1000 units back along z.
            var camera = Obj("Main Camera", null, 0, 0, -1000);
            var mc = camera.AddComponent<MainCamera>();
            mc.c = camera.AddComponent<Camera>();
            // Half the screen height: 2 x 480 = 960 units fill the 960-pixel height, so one unit
            // is one pixel and the 640-pixel width spans x from -320 to 320.
            mc.c.orthographicSize = 480;
            // A single 2-second quake clip with no end event.
            Clips(camera, ("quake", 2f, null));

            // Stores the Scene2 method under the prefab path without calling it, so no scene2
            // object exists when Build returns.
            Resources.prefabs["Scenes/scene2"] = Scene2;
        }

        static GameObject Obj(string name, GameObject parent, float x = 0, float y = 0, float z = Z)
        {
            var go = new GameObject(name);
            // Parented first, then placed through transform.position, so x, y and z are world
            // coordinates, not offsets from the parent.
            if (parent != null) go.transform.SetParent(parent.transform);
            go.transform.position = new Vector3(x, y, z);
            return go;
        }

        /// <summary>A sprite that plays from the start, with its scene animation if it has one.</summary>
        static SsSprite Ss(GameObject go, string scene_anim = null, int frames = 30)
        {
            var s = go.AddComponent<SsSprite>();
            // The setter resets the frames, so 30 frames give EndFrame 29; without a scene
            // animation, Animation stays null and SsSprite's Update does nothing until a script
            // sets one, and PlayCount stays 0, which loops.
            if (scene_anim != null) s.Animation = new SsAnimation { name = scene_anim, frames = frames };
            s.Play();
            return s;
        }

        static SpriteRenderer Ren(GameObject go, string scene_sprite)
        {
            var r = go.AddComponent<SpriteRenderer>();
            // A Sprite carrying only a name, so Show can report which art the object holds.
            r.sprite = new Sprite { name = scene_sprite };
            return r;
        }

        /// <summary>Clips by name, length in seconds and the method an event at its end calls.</summary>
        static Animation Clips(GameObject go, params (string name, float length, string endEvent)[] clips)
        {
            var a = go.AddComponent<Animation>();
            foreach (var c in clips)
            {
                var clip = new AnimationClip { length = c.length };
                // An event at the clip's very end, named by its method; for DispDiary that is
                // DiaryDispFinish at 0.5 s, and a null endEvent adds no event.
                if (c.endEvent != null) clip.AddEvent(new AnimationEvent { time = c.length, functionName = c.endEvent });
                // The clip is found again by this name, not by the clip object.
                a.AddClip(clip, c.name);
            }
            return a;
        }

        static UIButton Button(string name, GameObject parent, GameObject target, string handler)
        {
            var b = Obj(name, parent).AddComponent<UIButton>();
            // A tap sends handler to target by SendMessage through UIButton.OnClick, so target
            // must hold a component with that method; the button and its target can be different
            // objects.
            b.target = target;
            b.functionName = handler;
            return b;
        }

        static UISprite UiSprite(GameObject go, string spriteName)
        {
            var s = go.AddComponent<UISprite>();
            s.spriteName = spriteName;
            return s;
        }

        static EventObj Thing(S2Manager s2m, GameObject root, string name, S2Animations.OBJID id, float x, float y, bool touchable = false)
        {
            // Things stand at z 60 with an SsSprite that has no animation yet; ObjId keeps the
            // OBJID value as an int.
            var go = Obj(name, root, x, y, 60);
            var e = go.AddComponent<EventObj>();
            e._eventObj = Ss(go);
            e.s2m = s2m;
            e.ObjId = (int)id;
            // Only touchable things get a 100x100 box, which Phone.Tap turns into a screen click
            // when the object has no UIButton.
            if (touchable) go.AddComponent<BoxCollider>().size = new Vector3(100, 100, 1);
            return e;
        }

        static GameObject Scene2()
        {
            // Phone.Show finds the music under the name scene2(Clone), the name an instantiated
            // copy of this root takes in Unity.
            var root = Obj("scene2", null, 0, 0, 0);
            var s2m = root.AddComponent<S2Manager>();
            // The looping AudioSource that Phone.Show reports as the music.
            root.AddComponent<AudioSource>().loop = true;

            // field slots, route points (S2Manager.TARGET) and the children on distinct slots
            s2m.field00 = new GameObject[GameData.FIELD00MAX];
            // Slot i is at x = -270 + 60i, with y stepping down 0, 30, 60 by i % 3: slot 4 is at
            // (-30, -290).
            for (int i = 0; i < s2m.field00.Length; i++) s2m.field00[i] = Obj("field00_" + i, root, -270 + 60 * i, -260 - 30 * (i % 3));
            // Eleven route points, one per index of the TARGET names used in their object names;
            // target_num below gets one entry per point.
            float[,] route = { { 0, -250 }, { 60, 40 }, { 150, 60 }, { -60, 20 }, { -60, -180 }, { -200, -180 }, { 100, -200 }, { 200, -170 }, { -150, -100 }, { 260, -330 }, { 300, -380 } };
            s2m.route = new GameObject[route.GetLength(0)];
            // The cast gives the TARGET name, or just the number for an index with no name.
            for (int i = 0; i < s2m.route.Length; i++) s2m.route[i] = Obj("route_" + (S2Manager.TARGET)i, root, route[i, 0], route[i, 1]);
            s2m.child = new Child[GameData.CHILDMAX];
            s2m.childPos = new int[GameData.CHILDMAX];
            s2m.field00Chk = new int[GameData.FIELD00MAX];
            // -1 marks a free slot; the loop below fills slot 2i with child i, so child 1 stands
            // on slot 2 and field00Chk[2] is 1, and FIELD00MAX must be at least 2 x CHILDMAX - 1
            // or the marking overruns the array.
            for (int i = 0; i < s2m.field00Chk.Length; i++) s2m.field00Chk[i] = -1;
            for (int i = 0; i < GameData.CHILDMAX; i++)
            {
                var go = Obj("child" + i, root);
                s2m.child[i] = go.AddComponent<Child>();
                s2m.child[i]._child = Ss(go);
                s2m.child[i].s2m = s2m;
                s2m.childPos[i] = 2 * i;
                s2m.field00Chk[2 * i] = i;
            }
            s2m.start_id = new int[GameData.CHILDMAX];
            s2m.current_id = new int[GameData.CHILDMAX];
            s2m.route_index = new int[GameData.CHILDMAX];
            // Both hold five entries, a count fixed here rather than taken from CHILDMAX, all
            // starting at -1.
            s2m.target_id = new int[] { -1, -1, -1, -1, -1 };
            s2m.eventlax = new int[] { -1, -1, -1, -1, -1 };
            // One counter per route point, eleven in all, each starting at 0.
            s2m.target_num = new int[s2m.route.Length];

            // the objects of the tree house (S2Animations.OBJID); the touchable ones by their event name
            s2m._base = Thing(s2m, root, "base", S2Animations.OBJID.BASE, 0, 60);
            s2m.roof = Thing(s2m, root, "roof", S2Animations.OBJID.BASE_ROOF, 0, 170);
            s2m.base_shadow = Thing(s2m, root, "base_shadow", S2Animations.OBJID.BASE_SHADOW, 0, -10);
            // The five touchable things carry event_ names and boxes, so Phone.Tap reaches them as
            // event_bath, event_base, event_glass, event_sofa and event_swing; the base's touch
            // box is on box, not on _base.
            s2m.bath = Thing(s2m, root, "event_bath", S2Animations.OBJID.BATH, -200, -180, true);
            s2m.box = Thing(s2m, root, "event_base", S2Animations.OBJID.BOX, 60, 40, true);
            s2m.fence = Thing(s2m, root, "fence", S2Animations.OBJID.FENCE, 0, -420);
            s2m.glass = Thing(s2m, root, "event_glass", S2Animations.OBJID.GLASS, 170, 80, true);
            s2m.ladder = Thing(s2m, root, "ladder", S2Animations.OBJID.LADDER, -60, -80);
            s2m.sofa = Thing(s2m, root, "event_sofa", S2Animations.OBJID.SOFA, 200, -170, true);
            s2m.swing = Thing(s2m, root, "event_swing", S2Animations.OBJID.SWING, -150, -100, true);
            s2m.table = Thing(s2m, root, "table", S2Animations.OBJID.TABLE, 100, -200);

            // markers: play events (base, swing, bath, sofa, glass) and the story event
            float[,] lax = { { 60, 110 }, { -150, -30 }, { -200, -110 }, { 200, -100 }, { 170, 150 } };
            var laxEvents = new GameObject[5];
            // Each marker is named lax_event1 to lax_event5, stands at z 50 and shows the l_event
            // sprite.
            for (int i = 0; i < 5; i++) Ren(laxEvents[i] = Obj("lax_event" + (i + 1), root, lax[i, 0], lax[i, 1], 50), "l_event");
            s2m.lax_event1 = laxEvents[0]; s2m.lax_event2 = laxEvents[1]; s2m.lax_event3 = laxEvents[2];
            s2m.lax_event4 = laxEvents[3]; s2m.lax_event5 = laxEvents[4];
            // The story event's touch point: an 80x80 box that Phone.Tap reaches as force_event,
            // with the notice and its shadow as its children.
            s2m.forceEvent = Obj("force_event", root, 0, 0, 40);
            s2m.forceEvent.AddComponent<BoxCollider>().size = new Vector3(80, 80, 1);
            s2m.event1 = Obj("event_notice", s2m.forceEvent, 0, 0, 40);
            Ren(s2m.event1, "f_event");
            Clips(s2m.event1, ("event_notice", 1f, null));
            s2m.event2 = Obj("event_notice_shadow", s2m.forceEvent, 0, -40, 41);
            Ren(s2m.event2, "f_event_shadow");
            // the story events in turn (.F_EVENT_ID): ladder, base, base, swing, bath, tree
            float[,] forced = { { -60, 0 }, { 0, 150 }, { 0, 150 }, { -150, -20 }, { -200, -100 }, { 0, 300 } };
            s2m.forceEventPos = new GameObject[forced.GetLength(0)];
            // Six fixed positions, force_event_pos0 to force_event_pos5, one per story event in
            // the order above.
            for (int i = 0; i < s2m.forceEventPos.Length; i++) s2m.forceEventPos[i] = Obj("force_event_pos" + i, root, forced[i, 0], forced[i, 1], 40);

            // land, trees and shadows
            s2m.objLand = Obj("land", root, 0, -300, 90);
            Ren(s2m.objLand, "land");
            // Each tree part gets its own looping animation of the default 30 frames.
            s2m._tree = Ss(Obj("tree", root, 0, 100, 80), "tree_base");
            s2m._leaf = Ss(Obj("leaf", root, 0, 250, 79), "leaf_base");
            s2m._bg_f_tree = Ss(Obj("bg_tree_front", root, -250, 150, 85), "bg_tree_front_base");
            s2m._bg_b_tree = Ss(Obj("bg_tree_back", root, 250, 150, 86), "bg_tree_back_base");
            s2m.objBgTrShadow = Obj("bg_tree_shadow", root, 0, -250, 88);
            Ren(s2m.objBgTrShadow, "bg_tree_shadow");
            s2m.objTrShadow = Obj("tree_shadow", root, 0, -230, 87);
            Ren(s2m.objTrShadow, "tree_shadow");
            // objAllShadow and _shadow_night are the same object.
            s2m.objAllShadow = Obj("shadow_night", root, 0, -230, 87);
            s2m._shadow_night = Ss(s2m.objAllShadow, "shadow_night");
            s2m.objLeafF = Obj("leaf_front", root, 0, 300, 30);
            Ren(s2m.objLeafF, "leaf_front");

            // the main menu: collect button with its gauge, share, recommended apps, diary
            s2m.mainMenu = Obj("main_menu", root, 0, 0, 10);
            var mainMenu = s2m.mainMenu.AddComponent<MainMenu>();
            // Main-menu buttons target the scene2 root, so their handlers reach the root's
            // components by SendMessage: tapping bt_collect sends OnBtCollect there.
            s2m.btCollect = Button("bt_collect", s2m.mainMenu, root, "OnBtCollect");
            // A second handle on the collect button's object, as an SsSprite with no animation
            // yet.
            s2m._btCollect = Ss(s2m.btCollect.gameObject);
            s2m.collect_bar = Obj("collect_bar", s2m.mainMenu).AddComponent<UISlider>();
            // Three digit sprites, hundreds, tens and ones by their object names.
            s2m.gauge_num = new[] { UiSprite(Obj("collect_digit100", s2m.mainMenu), "number_null"), UiSprite(Obj("collect_digit010", s2m.mainMenu), "number_null"), UiSprite(Obj("collect_digit001", s2m.mainMenu), "number_00") };
            s2m.btShare = mainMenu.btShare = Button("bt_share", s2m.mainMenu, root, "OnBtShare");
            s2m.BtShare = UiSprite(s2m.btShare.gameObject, "bt_tweet");
            // btAlpaca and mainMenu.btSound are the same button, named bt_sound with handler
            // OnBtSound.
            s2m.btAlpaca = mainMenu.btSound = Button("bt_sound", s2m.mainMenu, root, "OnBtSound");
            s2m.BtSound = UiSprite(s2m.btAlpaca.gameObject, "bt_alpaca");
            s2m.progressObj = Obj("progress", root, 230, -300, 20);
            // No sprite yet, so Phone.Show lists nothing for progress until one is set.
            s2m.progressObj.AddComponent<SpriteRenderer>();

            // the diary
            var dm = Obj("diary_menu", root, 0, 0, 5);
            s2m.diary = dm.AddComponent<DiaryMenu>();
            // Clip end events go to the diary_menu object: DispDiary ends with DiaryDispFinish
            // after 0.5 s and both fade_text clips with EndFadeText after 1 s; the other clips end
            // without an event.
            Clips(dm, ("DispDiary", 0.5f, "DiaryDispFinish"), ("FadeDiary", 0.5f, null), ("fade_text", 1f, "EndFadeText"), ("fade_text2", 1f, "EndFadeText"),
                ("disp_text", 1f, null), ("disp_text2", 1f, null), ("disp_text3", 1f, null), ("disp_text3_", 1f, null));
            DiaryMenu menu = s2m.diary;
            menu.s2 = root;
            menu.s2m = s2m;
            // Placed in the main menu but aimed at diary_menu, so OnBtDiary reaches the DiaryMenu.
            s2m.btDiary = menu.btDiary = Button("bt_diary", s2m.mainMenu, dm, "OnBtDiary");
            s2m.BtDiary = UiSprite(s2m.btDiary.gameObject, "bt_diary");
            // The diary menu holds the same three main-menu buttons, not copies.
            menu.btCollect = s2m.btCollect;
            menu.btShare = s2m.btShare;
            menu.btSound = s2m.btAlpaca;
            var book = Obj("diary", dm, 0, 0, 5);
            Diary diary = menu.diary = book.AddComponent<Diary>();
            diary._diary = Ss(book);
            // PlayCount 1: once an animation is set and played, SsSprite plays it once, holds the
            // last frame and calls AnimationFinished.
            diary._diary.PlayCount = 1;
            diary.dmenu = dm;
            diary.s2 = root;
            // Prev and next aim at the diary book object; back and the other diary buttons aim at
            // diary_menu.
            diary.btPrev = menu.btPrev = Button("bt_prev", dm, book, "OnBtPrev");
            menu.spritePrev = UiSprite(diary.btPrev.gameObject, "bt_prev");
            diary.btNext = menu.btNext = Button("bt_next", dm, book, "OnBtNext");
            menu.spriteNext = UiSprite(diary.btNext.gameObject, "bt_next");
            diary.btBack = menu.btBack = Button("bt_back", dm, dm, "OnBtBack");
            menu.spriteBack = UiSprite(diary.btBack.gameObject, "bt_back");
            menu.btAlpaca = Button("bt_alpaca", dm, dm, "OnBtAlpaca");
            menu.spriteAlpaca = UiSprite(menu.btAlpaca.gameObject, "bt_sound_on");
            menu.btReview = Button("bt_review", dm, dm, "OnBtReview");
            menu.spriteReview = UiSprite(menu.btReview.gameObject, "bt_review");
            menu.objApps = Obj("apps", dm);
            menu.btApps = Button("bt_apps", menu.objApps, dm, "OnBtApps");
            menu.spriteApps = UiSprite(menu.btApps.gameObject, "bt_apps");
            menu.objEvent = Obj("event", dm);
            menu.btEvent = Button("bt_event", menu.objEvent, dm, "OnBtEvent");
            // The event button's sprite is kept in no field.
            UiSprite(menu.btEvent.gameObject, "bt_event");
            Ren(diary.d_label = Obj("d_label", book), "d_label");
            Ren(diary.de_label = Obj("de_label", book), "de_label");
            Ren(diary.d_00 = Obj("d_00", book), "d_00");
            Ren(diary.d_01 = Obj("d_01", book), "d_01");
            Ren(diary.d_02 = Obj("d_02", book), "d_02");
            Ren(diary.atention = Obj("atention", book), "atention");
            // Object and field names cross: the object prog_main is pTitle and carries the
            // UISprite in field prog_main showing prog_title, while the object prog_title is
            // pObjName; Phone.Tap and Show use the object names.
            diary.pTitle = Obj("prog_main", book);
            diary.prog_main = UiSprite(diary.pTitle, "prog_title");
            diary.pObjName = Obj("prog_title", book);
            diary.prog_title = UiSprite(diary.pObjName, "prog_00");
            diary.pBar = Obj("progress_bar", book);
            diary.progress_bar = diary.pBar.AddComponent<UISlider>();
            diary.pBarF = Obj("progress_bar_frame", book);
            diary.pBarB = Obj("progress_bar_back", book);
            diary.pBarFront = Obj("progress_bar_front", book);
            diary.pDigit100 = Obj("prog_digit100", book);
            diary.pDigit010 = Obj("prog_digit010", book);
            // pDigit000 is the object named prog_digit001, the ones digit.
            diary.pDigit000 = Obj("prog_digit001", book);
            diary.pDigitPer = Obj("prog_digit_percent", book);
            diary.gauge_num = new[] { UiSprite(diary.pDigit100, "number_null"), UiSprite(diary.pDigit010, "number_null"), UiSprite(diary.pDigit000, "number_00") };

            // weather, night and the texts of the opening and the ending
            var fx = Obj("effect", root, 0, 0, 20);
            s2m.effect = fx.AddComponent<Effect>();
            Effect effect = s2m.effect;
            effect.s2m = s2m;
            effect.cm = Obj("camera_mover", fx);
            effect._rainObj = Obj("rain", fx, 0, 0, 20);
            effect._rain = Ss(effect._rainObj, "rain_scene");
            effect._sandObj = Obj("sand", fx, 0, 0, 19);
            // 90 frames at the animation's 30 FPS last 3 s, matching the 3-second sand clip added
            // next.
            effect._sand = Ss(effect._sandObj, "sand", 90);
            Clips(effect._sandObj, ("sand", 3f, null));
            effect._night = Obj("night", fx, 0, 0, 25);
            Ren(effect._night, "night");
            effect._endingBgObj = Obj("ending_bg", fx, 0, 0, 3);
            Ren(effect._endingBgObj, "ending_bg");
            Clips(effect._endingBgObj, ("BgDel", 2f, null));
            effect._endingText01 = Obj("ending_text01", fx, 0, 100, 2);
            Ren(effect._endingText01, "ending_text01");
            effect._endingText02 = Obj("ending_text02", fx, 0, 0, 2);
            Ren(effect._endingText02, "ending_text02");
            // Both ending text objects carry the same two 2-second clips without events.
            Clips(effect._endingText02, ("EndingText", 2f, null), ("EndingTextDel", 2f, null));
            effect._endingText03 = Obj("ending_text03", fx, 0, -100, 2);
            Ren(effect._endingText03, "ending_text03");
            Clips(effect._endingText03, ("EndingText", 2f, null), ("EndingTextDel", 2f, null));

            // the ghost and its anchors
            var gh = Obj("ghost", root);
            s2m.ghost = gh.AddComponent<Ghost>();
            s2m.ghost.s2m = s2m;
            s2m.ghost._ghost = Ss(gh);
            float[,] anc = { { -250, -150 }, { 0, -200 }, { 150, -120 }, { 250, -220 }, { 200, -170 }, { -200, -50 }, { 100, -260 } };
            var ancs = new GameObject[anc.GetLength(0)];
            // Seven anchors named ghost_anchor1 to ghost_anchor7, assigned to gAnc1 to gAnc7 in
            // order.
            for (int i = 0; i < ancs.Length; i++) ancs[i] = Obj("ghost_anchor" + (i + 1), root, anc[i, 0], anc[i, 1]);
            Ghost g = s2m.ghost;
            g.gAnc1 = ancs[0]; g.gAnc2 = ancs[1]; g.gAnc3 = ancs[2]; g.gAnc4 = ancs[3];
            g.gAnc5 = ancs[4]; g.gAnc6 = ancs[5]; g.gAnc7 = ancs[6];

            // the children collecting at the collect point
            var wk = Obj("worker", root, 280, -350);
            s2m.worker = wk.AddComponent<Worker>();
            s2m.worker.s2m = s2m;
            // The rope and wood sprites have no animation until Worker.StartWork sets them.
            s2m.worker._rope = Ss(Obj("worker_rope", wk, 270, -350));
            s2m.worker._wood = Ss(Obj("worker_wood", wk, 300, -360));
            // Inactive from the start; Worker.StartWork activates it and CallBackEnd deactivates
            // it again, and while inactive Phone.Show skips it and its children.
            wk.SetActive(false);

            // the ending: the fallen tree's wall, particles, credits and lyrics
            s2m.endwall = Obj("end_wall", root, 0, 0, 15);
            Ren(s2m.endwall, "end_wall");
            // A 2-second clip whose only event, PlayTv, fires at 1 s, halfway through.
            Clips(s2m.endwall, ("end_wall", 2f, null)).clip.AddEvent(new AnimationEvent { time = 1f, functionName = "PlayTv" });
            // EndWall gets the scene2 root object, not the S2Manager.
            s2m.endwall.AddComponent<EndWall>().s2m = root;
            s2m.objParticle = Obj("end_particle", root, 0, 0, 14);
            // Phone.Show lists it as particles only while it plays.
            s2m.endparticle = s2m.objParticle.AddComponent<ParticleSystem>();
            s2m.objEnding = Obj("ending", root, 0, 0, 1);
            s2m.ending = Ss(s2m.objEnding, "endrole_scene1");
            var ly = Obj("ending_lylic", root, 0, -400, 1);
            // The lyrics get both the root object and its S2Manager.
            s2m.endingLylic = ly.AddComponent<EndingLylic>();
            s2m.endingLylic.objS2m = root;
            s2m.endingLylic.s2m = s2m;
            s2m.endingLylic.objLylic = Obj("lylic", ly, 0, -400, 1);
            // The lyric renderer starts with no sprite.
            s2m.endingLylic.objLylic.AddComponent<SpriteRenderer>();
            return root;
        }
    }
}
