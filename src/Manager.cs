/*
 * Boots the game. Start copies the debug flag and system language into GameData, initialises
 * sounds, installs the ad bridge, reads the saved scenario and object levels from PlayerPrefs, can
 * wipe saved data, marks several event flags as done, saves, and then loads scene 2. Loading scene
 * 2 means loading its textures and animations and instantiating the Resources prefab
 * Scenes/scene2, whose GameScene gets running set. The Escape key quits, destroying the manager
 * tears the scene down and unloads assets, and a consent change shows a banner two seconds later.
 */
using UnityEngine;
using System.Collections;

public class Manager : MonoBehaviour {
    public GameData d;
    public GameSounds s;
    public Textures t;
    public S2Animations s2a;

    public GameObject gm_scene;

    public bool no_ads;
    public bool debug;
    public bool delete_all;

    public enum GM_STATE {
        SCENE1 = 1,
        SCENE2,
        SCENE3
    };

    public GM_STATE gm_state = GM_STATE.SCENE1;

	// Use this for initialization
	void Start () {
        d.DEBUG = debug;

        if (Application.systemLanguage == SystemLanguage.Japanese) {
            d.SYSTEMLANG = GameData.LANG_JP;
        } else {
            d.SYSTEMLANG = GameData.LANG_EN;
        }

        s.initSe();

        WebMediator.Install(no_ads);

        // ゲームデータロード
        d.LV = PlayerPrefs.GetInt(".SCENARIOLV", 0);
        // A missing key reads as 0, the starting level.
        d.OBJLV = PlayerPrefs.GetInt(".OBJECTLV", 0);

        // Runs after loading, so the wiped values overwrite those just read into d; the event
        // flags below are still set to 1 after it.
        if (delete_all) {
            Data_Delete();
        }

        // 遊び方スキップ
        
        PlayerPrefs.SetInt(".F_EVENT_DONE0", 1);
        PlayerPrefs.SetInt(".F_EVENT_DONE3", 1);
        PlayerPrefs.SetInt(".F_EVENT_DONE5", 1);
        PlayerPrefs.SetInt(".F_EVENT_DONE8", 1);
        PlayerPrefs.SetInt(".F_EVENT_DONE9", 1);
        
        // Writes all of the above to disk before the scene is built.
        PlayerPrefs.Save();

        loadScene2();
    }

    /// <summary>
    /// Resets the levels in both PlayerPrefs and d, plus the event, notice, init, play-end and
    /// collect-time keys. It does not call Save; Start's Save writes the changes.
    /// </summary>
    private void Data_Delete() {
        PlayerPrefs.SetInt(".SCENARIOLV", 0);
        PlayerPrefs.SetInt(".OBJECTLV", 0);

        d.LV = 0;
        d.OBJLV = 0;

        // イベント・注意メッセージ初期化
        PlayerPrefs.SetInt(".F_EVENT_ID", 0);

        // Clears the event flag of every scenario level.
        for (int i = 0; i < GameData.LVMAX; i++) {
            PlayerPrefs.SetInt(".F_EVENT_DONE" + i, 0);
        }

        PlayerPrefs.SetInt(".L_ATENTION5", 0);
        PlayerPrefs.SetInt(".L_ATENTION6", 0);
        PlayerPrefs.SetInt(".L_ATENTION7_1", 0);
        PlayerPrefs.SetInt(".L_ATENTION7_2", 0);
        PlayerPrefs.SetInt(".L_ATENTION8", 0);

        PlayerPrefs.SetInt(".INITGAME", 0);

        PlayerPrefs.SetInt(".PLAYEND", 0);
        
        PlayerPrefs.SetString(".COLLECT_STARTTIME", string.Empty);
        PlayerPrefs.SetString(".COLLECT_ENDTIME", string.Empty);
    }

    /// <summary>
    /// Loads every action animation ahead of use; the loaders keep what they load.
    /// </summary>
    private void LoadAll() {
        //ぶらんこ
        for (int i = 1; i < S2Animations.C_ACTION_MAX; i++) {
            // Index 0 is never loaded here; the last index loaded is C_ACTION_MAX - 1.
            s2a.LoadActionSwing(i);
            s2a.LoadActionSwingStart(i);
        }

        //しかけ箱
        for (int i = 1; i < S2Animations.C_ACTION_MAX; i++) {
            s2a.LoadActionBox(i);
            s2a.LoadActionBoxStart(i);
        }

        //しかけガラス
        for (int i = 1; i < S2Animations.C_ACTION_MAX; i++) {
            s2a.LoadActionGlass(i);
            s2a.LoadActionGlassStart(i);
        }

        //おふろ
        for (int i = 1; i < S2Animations.C_ACTION_MAX; i++) {
            s2a.LoadActionBath(i);
            s2a.LoadActionBathStart(i);
        }

        //ソファ
        for (int i = 1; i < S2Animations.C_ACTION_MAX; i++) {
            s2a.LoadActionSofa(i);
            s2a.LoadActionSofaStart(i);
        }
    }
    
    // Update is called once per frame
    void Update () {

        // Androidの戻るキー対策
        if (Input.GetKeyUp(KeyCode.Escape)) {
            onEscape();
        }
    }

    /// <summary>
    /// Tears the scene down before UnloadUnusedAssets, so the textures and animations it released
    /// count as unused.
    /// </summary>
    void OnDestroy() {
        s.destroyButtonSe();
        initScene();
        Resources.UnloadUnusedAssets();
    }

    private void loadScene2() {
        t.LoadScene2();
        s2a.LoadScene2();

        // SCENE1 is 1, so SCENE2 casts to 2 and the prefab path becomes Scenes/scene2.
        createScene((int)GM_STATE.SCENE2);
    }

    /// <summary>
    /// Clears the scene's running flag before Destroy, which Unity defers to the end of the frame.
    /// Resources are unloaded only when a scene existed; with no scene the call just leaves
    /// gm_scene null.
    /// </summary>
    private void initScene() {
        if (gm_scene != null) {
            gm_scene.GetComponent<GameScene>().running = false;
            Destroy(gm_scene);

            UnLoadResource();
        }

        gm_scene = null;
    }

    /// <summary>
    /// Always tears down the previous scene first, so this method keeps at most one scene object.
    /// </summary>
    private void createScene(int state) {
        initScene();

        gm_state = (GM_STATE)state;
        gm_scene = (GameObject)Instantiate(Resources.Load("Scenes/scene" + (int)gm_state));
        gm_scene.GetComponent<GameScene>().running = true;
    }

    private void onEscape() {
        Application.Quit();
    }

    private void LoadResource() {
        
    }

    /// <summary>
    /// Unloads the scene 2 assets whatever gm_state is.
    /// </summary>
    private void UnLoadResource() {
        t.UnLoadScene2();
        s2a.UnloadScene2();
    }

    /// <summary>
    /// Waits two seconds of scaled game time before showing the banner.
    /// </summary>
    IEnumerator ShowBanner() {
        yield return new WaitForSeconds(2f);
        WebMediator.ShowBanner();
    }

    public void changedConsentState() {
        Debug.Log("FARM: changedConsentState");
        StartCoroutine(ShowBanner());
    }
}
