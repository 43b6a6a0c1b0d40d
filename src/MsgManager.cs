using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The message popup of the menu canvas: any script shows a text in it through SendMsg.
/// </summary>
public class MsgManager : MonoBehaviour
{
    static MsgManager instance;

    public GameObject popup;
    public Text msgText;

    void Awake()
    {
        instance = this;
    }

    public static void SendMsg(string msg)
    {
        instance.msgText.text = msg;
        instance.popup.SetActive(true);
    }
}
