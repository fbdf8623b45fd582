/*
 * Sets up the lobby screen in Awake. It loads dialogue JSON, writes the version labels with a host
 * tag from the dev settings, creates the back animation under this object and assigns the helper
 * texture. Start shows the name from the JSON, NextDialogue swaps the comment text by text id, and
 * ReleseObject tears down the animation and unloads the helper texture.
 */
using SimpleJSON;
using UnityEngine;

public class rootview_CharLobby : MonoBehaviour
{
    private UILabel m_MandName;

    private UILabel m_MandDialogue;

    private UILabel m_ClientVer;

    private UILabel m_ContentsVer;

    private DevSettingsSO m_DevSettings;

    // Dialogue data
    private JSONNode m_Data = new JSONNode();

    void Awake()
    {
        // Load json file
        TextAsset file = Resources.Load("Dialogue/Dialogue") as TextAsset;
        m_Data = JSON.Parse(file.text);

        // Stays empty for any ConnectTo other than PRIVATE or TEST, which leaves two spaces
        // between "version" and the version number in the client label.
        string whatHost = string.Empty;
        m_DevSettings = Resources.Load("DevSettings/DevSettings") as DevSettingsSO;
        switch (m_DevSettings.m_ConnectTo)
        {
            case DevSettingsSO.ConnectTo.PRIVATE:
                whatHost = "Dev";
                break;
            case DevSettingsSO.ConnectTo.TEST:
                whatHost = "Test";
                break;
        }

        GameObject whoMand = ObjectFinder.Seek(gameObject, new string[]
        {
            "Illust",
        });

        m_MandName = ObjectFinder.Seek(whoMand, new string[]
        {
             "lbl_Normal_Name"
        }).GetComponent<UILabel>();

        m_MandDialogue = ObjectFinder.Seek(whoMand, new string[]
        {
             "lbl_Normal_Comment"
        }).GetComponent<UILabel>();

        m_ClientVer = ObjectFinder.Seek(gameObject, new string[]
        {
             "lbl_Normal_Client"
        }).GetComponent<UILabel>();

        m_ContentsVer = ObjectFinder.Seek(gameObject, new string[]
        {
             "lbl_Normal_Content"
        }).GetComponent<UILabel>();

        m_ClientVer.text = string.Format("Client version {0} {1}", whatHost, Application.version);
        m_ContentsVer.text = string.Format("Contents version {0}", GameSettings.contents_version);
        DebugHelper.Log("@@ GameSettings.contents_version = " + GameSettings.contents_version, new object[0]);

        // The instance keeps Unity's default clone name, "BackAnimation(Clone)", and ReleseObject
        // finds it by that name.
        GameObject backanim = Instantiate(Resources.Load("Prefabs/BackAnimation")) as GameObject;
        backanim.transform.SetParent(gameObject.transform);

        ObjectFinder.Seek(gameObject, new string[]
        {
            "Illust",
            "img_Common1_Helper"
        }).GetComponent<UITexture>().mainTexture = Resources.Load("Textures/001_tealeaf", typeof(Texture)) as Texture;
    }

    void Start()
    {
        // Runs after Awake, so m_Data and m_MandName are already set.
        m_MandName.text = (string)m_Data["mandname"];
    }

    public void ReleseObject()
    {
        LoadingMonitor.Activate();

        GameObject backanim = ObjectFinder.Seek(gameObject, new string[]
        {
            "BackAnimation(Clone)"
        });

        for (int i = 0; i < backanim.transform.childCount; i++)
        {
            backanim.transform.GetChild(i).GetComponent<MeshRenderer>().material = null;
            backanim.transform.GetChild(i).GetComponent<Spine.Unity.SkeletonAnimation>().skeletonDataAsset = null;
            DestroyImmediate(backanim.transform.GetChild(i).GetComponent<MeshRenderer>().material, true);
        }

        DestroyImmediate(backanim, true);

        UITexture helperTexture = ObjectFinder.Seek(gameObject, new string[]
        {
            "Illust",
            "img_Common1_Helper"
        }).GetComponent<UITexture>();
        // Keeps the texture before clearing the slot so it can still be unloaded; if no texture
        // was assigned, the unload step is skipped.
        Texture loadedTexture = helperTexture.mainTexture;

        helperTexture.mainTexture = null;

        if (loadedTexture != null)
        {
            Resources.UnloadAsset(loadedTexture);
        }
    }

    public void NextDialogue(int num)
    {
        m_MandDialogue.text = TextConvertor.Load(num);
    }
}
