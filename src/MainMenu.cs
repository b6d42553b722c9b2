/*
 * Holds the share and sound buttons; Start does nothing with them.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {
    public UIButton btShare;
    public UIButton btSound;

    void Start() {

    }

}
