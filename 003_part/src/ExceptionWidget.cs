/*
 * Clicking the button creates the ExceptionPanel from its prefab path through PannelManager.
 */
using UnityEngine;

public class ExceptionWidget : MonoBehaviour {
    public ComplexBtn openExceptionPanelBtn;
    void Start() {
        openExceptionPanelBtn.AddListener(OpenExceptionPanel);
    }

    void OpenExceptionPanel() {
        PannelManager.CreatePannel("Prefabs/RobotExceptionWidget/ExceptionPanel");
    }
}
