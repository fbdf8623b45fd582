/*
 * Requests the system notice list from the server, downloads a PNG for each visible notice, and
 * caches it by notice key so the popup can show it later. Initialize must run first: it builds the
 * notice URL, sends the request, and activates the object so the download coroutine can start. The
 * response handler starts that coroutine and advances the Executor at once, whether or not the
 * request succeeded. ShowExternal displays a cached image, and the hide-today toggle writes or
 * deletes a PlayerPrefs entry keyed by the current notice's file name.
 */
using VELROVIK.ClientServerPacket.ToClient;
using OwlLibForUnity.Network.Packet;
using OwlLibForUnity.Network.Packet.Headers;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class rootview_Notice : MonoBehaviour
{
    public List<VELROVIK.ShareDataFormat.SystemNotice> m_List_Notice;
    private GameObject view_Notice;
    private Dictionary<long, Texture2D> m_CashedNotices;

    private DevSettingsSO m_DevSettings;
    private string m_url_Notice;
    private string m_url_Filename;
    private bool m_Next;

    private string m_current_NoticeName;

    private Executor m_Executor;
    public void Initialize(Executor arg_Executor)
    {
        m_Executor = arg_Executor;

        m_CashedNotices = new Dictionary<long, Texture2D>();
        view_Notice = ObjectFinder.Seek(this.gameObject, "view_Notice");

        m_DevSettings = Resources.Load("DevSettings/DevSettings") as DevSettingsSO;

        string[] m_urlSplit = m_DevSettings.m_url_resserver_Private.Split('/');

        string m_url_ResServer = string.Empty;
        for (int i = 0; i < m_urlSplit.Length - 2; i++)
        {
            m_url_ResServer += m_urlSplit[i];
            m_url_ResServer += "/";
        }

        m_url_Notice = m_url_ResServer + "Notice";


        m_url_Filename = "NoticeList.cfg" + "?key=" + UnityEngine.Random.Range(0, 1000);

        GetNoticeList();

        this.gameObject.SetActive(true);
    }

    private void OnError_GetNoticeList(string arg_ErrorMessage)
    {
        MapManager.Show_MainUI(true, "none");
    }
    private void GetNoticeList()
    {
        Undisposables.m_NetworkManager.SendSystemPacket<VELROVIK.ClientServerPacket.ToServer.SystemNoticeRequest, SystemNoticeResponse>(new VELROVIK.ClientServerPacket.ToServer.SystemNoticeRequest(), response_SystemNoticeResponse);
    }
    public void response_SystemNoticeResponse(BinaryPacket<SystemNoticeResponse> packet)
    {
        // A ResultNumber of 0 means success; either branch unblocks the loading indicator and
        // calls ExecuteNext, so the executor chain never stalls here.
        if (packet.Data.ResultNumber == 0)
        {
            Undisposables.m_NetworkManager.prop_TransactionSerial = packet.Data.TransactionSerial;
            LoadingIndicator.UnblockScene();

            m_List_Notice = packet.Data.NoticeList;
            // StartCoroutine needs an active GameObject, which Initialize provides. ExecuteNext
            // runs before any image has finished downloading.
            StartCoroutine(GetNoticeList(new delegate_ErrorHandler(OnError_GetNoticeList)));
            if (m_Executor != null)
            {
                m_Executor.ExecuteNext();
            }
        }
        else
        {
            LoadingIndicator.UnblockScene();
            OnError_GetNoticeList(string.Format("Error on notice request. : {0}", packet.Data.ResultNumber));
            this.gameObject.SetActive(false);
            if (m_Executor != null)
            {
                m_Executor.ExecuteNext();
            }
        }
    }
    private IEnumerator GetNoticeList(delegate_ErrorHandler arg_ErrorHandler)
    {
        for (int i = 0; i < m_List_Notice.Count; i++)
        {
            // Notices with OpenType 1 get no cache entry, so ShowExternal must not be called with
            // their keys, or the dictionary lookup throws.
            var hide = m_List_Notice[i].OpenType == 1;

            if (hide)
            {
                continue;
            }

            var fileName = m_List_Notice[i].OpenParameter;
            m_current_NoticeName = fileName;
            WWW www_Notice = new WWW(string.Format("{0}/{1}.png", m_url_Notice, fileName));
            yield return www_Notice;

            if (!string.IsNullOrEmpty(www_Notice.error))
            {
                // A failed download is only reported; the loop moves on, and that key stays absent
                // from the cache.
                arg_ErrorHandler(string.Format("Error on downloading notice. : {0}", m_current_NoticeName));
            }
            else
            {
                // LoadImage replaces the 700x400 size with the PNG's own dimensions.
                Texture2D tex = new Texture2D(700, 400);
                tex.LoadImage(www_Notice.bytes);

                // Dictionary.Add throws on a duplicate NoticeKey, which would stop the coroutine
                // before the remaining downloads.
                m_CashedNotices.Add(m_List_Notice[i].NoticeKey, tex);
            }
        }

        // Hides the popup once every download has finished; it stays hidden until ShowExternal.
        this.gameObject.SetActive(false);
    }

    public void ShowExternal(long arg_NoticeKey)
    {
        this.gameObject.SetActive(true);
        view_Notice.SetActive(true);
        // Records the file name so Onclick_HideToday stores its PlayerPrefs entry under this
        // notice.
        m_current_NoticeName = m_List_Notice.Find(x => x.NoticeKey == arg_NoticeKey).OpenParameter;

        Show(m_CashedNotices[arg_NoticeKey]);
    }

    private void Show(Texture2D arg_Texture)
    {
        ObjectFinder.Seek(view_Notice, "texture_Content").GetComponent<UITexture>().mainTexture = arg_Texture;
    }
    private string DateToString()
    {
        return DateTime.Today.ToString("yyyyMMdd");
    }

    public void Onclick_Close()
    {
        this.gameObject.SetActive(false);
        view_Notice.SetActive(false);
    }
    public void Onclick_HideToday(GameObject arg_Checker)
    {
        arg_Checker.SetActive(!arg_Checker.activeSelf);

        // When checked, stores today's date as yyyyMMdd, for example "20240131", under the
        // notice's file name; when unchecked, removes it.
        if (arg_Checker.activeSelf)
        {
            PlayerPrefs.SetString(m_current_NoticeName, this.DateToString());
        }
        else
        {
            PlayerPrefs.DeleteKey(m_current_NoticeName);
        }
    }

    public delegate void delegate_ErrorHandler(string arg_ErrorMessage);
}
