/*
 * Shows its own game object when a GameSysUploadResultNotify message carries result 0. It hides
 * the object on Start and whenever the ClearNotify button is clicked.
 */
using UnityEngine;

public class ErrorNotify : MonoBehaviour {
    public ComplexBtn ClearNotify;

    void Start() {
        ThreadPool.MainLoop.RegisterMessage(ProtoDef.GameSysUploadResultNotify,OnGameSysUploadResultNotifyNotify);
        ClearNotify.AddListener(OnCloseBaseDev);
        HideNotify();
    }


    void OnGameSysUploadResultNotifyNotify(RecvProtoEvent ev) {
        GameResultUploadToGameSys msg = ev.proto as GameResultUploadToGameSys;
        // Any nonzero result leaves the current visibility unchanged.
        if (msg.result == 0)
        {
            DisplayNotify();
        }
    }

    void OnCloseBaseDev() {
        HideNotify();
    }

    public void HideNotify() {
        this.gameObject.SetActive(false);
    }

    public void DisplayNotify() {
        this.gameObject.SetActive(true);
    }

    void Update() {
    }
}
