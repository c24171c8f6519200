/*
 * Shows the battlefield screen: a strip of up to four tab icons, one for each index not in the
 * user's locked list, with one panel for the chosen tab below it. Tabs 0 to 2 load their panel
 * prefab at once. Tab 3 first needs the national war status, taken from the cached miniQuocChien
 * or fetched from the server when that is missing or expired. Once the status is known,
 * initDataQuocChien shows the war panel before play starts, or loads the war scene once play has
 * begun.
 */
using UnityEngine;
using weldarel;
using weldarel.model;
using melrano;

public class ChienTruongScene : ADownload
{
    public ChienTruongTab[] tabs;
    public ChienTruongTab currentTab;
    /// <summary>
    /// Tab index to panel: 0 HuyetTe, 1 VoCong, 2 LoiDai, 3 QuocChien.
    /// </summary>
    private static int TAB_VOCONG = 1;
    private static int TAB_LOIDAI = 2;
    private static int TAB_QUOCCHIEN = 3;
    private static int TAB_HUYETTE = 0;
    /// <summary>
    /// Static, so the chosen tab survives reloading the scene; if that tab is locked, Start
    /// moves it to the first open tab.
    /// </summary>
    private static int currentIndex = 0;
    public UIScrollView scrollView;

    void Start()
    {
        // tabs is indexed by tab number, so locked tabs leave null slots.
        tabs = new ChienTruongTab[4];
        int c = 0;
        for (int i = 0; i < tabs.Length; i++)
        {
            if (UserModel.getInstance().listTabLock.IndexOf(i) == -1)
            {
                Object prefab = Resources.Load("Prefabs/NGUI/ChienTruongScene/ItemTab", typeof(Object));
                GameObject go = NGUITools.AddChild(scrollView.gameObject, (GameObject)prefab);
                // Only open tabs advance c, so they sit side by side 140 apart: with tab 1 locked,
                // tabs 0, 2 and 3 go to x 0, 140 and 280.
                go.transform.localPosition = new Vector3(c * 140, 0);
                ChienTruongTab tab = go.GetComponent<ChienTruongTab>();
                tab.index = i;
                tab.icon.spriteName = "tab_" + i;
                c++;
                tabs[i] = tab;
            }
        }

        // A remembered tab that is now locked gives way to the first open one.
        if (tabs[currentIndex] == null)
        {
            currentIndex = System.Array.FindIndex(tabs, t => t != null);
        }
        currentTab = tabs[currentIndex];
        // The _1 sprite marks the selected tab.
        currentTab.icon.spriteName = "tab_" + currentTab.index + "_1";
        initPanel();
    }

    GameObject currentPanel;
    public void onTabClick(int index, ChienTruongTab tab)
    {
        if (currentIndex != index)
        {
            // Restores the old tab's plain icon; the new tab already set its selected icon in
            // tabClick.
            currentTab.tabReset();
            currentTab = tab;
            currentIndex = index;

            initPanel();
        }
    }

    public void initPanel()
    {
        // The old panel goes first; for tab 3 nothing new appears until the status is known.
        Destroy(currentPanel);
        if (currentIndex == TAB_HUYETTE)
        {
            Object prefab = Resources.Load("Prefabs/NGUI/ChienTruongScene/HuyetTePanel/HuyetTePanel", typeof(Object));
            currentPanel = NGUITools.AddChild(GameObject.Find("UI Root"), (GameObject)prefab);
        }
        else if (currentIndex == TAB_VOCONG)
        {
            Object prefab = Resources.Load("Prefabs/NGUI/ChienTruongScene/Kungfu/VoCongPanel", typeof(Object));
            currentPanel = NGUITools.AddChild(GameObject.Find("UI Root"), (GameObject)prefab);
        }
        else if (currentIndex == TAB_LOIDAI)
        {
            Object prefab = Resources.Load("Prefabs/NGUI/ChienTruongScene/LoiDai/LoiDaiPanel", typeof(Object));
            currentPanel = NGUITools.AddChild(GameObject.Find("UI Root"), (GameObject)prefab);
        }
        else if (currentIndex == TAB_QUOCCHIEN)
        {
            // A missing or expired cached status is fetched again, and the reply reaches
            // initDataQuocChien through downloadComplete.
            if (UserModel.getInstance().miniQuocChien == null)
            {
                GGMethod.getInstance().quocChienStatus(this);
            }
            else if (UserModel.getInstance().miniQuocChien.expiredTimeCache())
            {
                GGMethod.getInstance().quocChienStatus(this);
            }
            else
            {
                initDataQuocChien();
            }
        }
    }

    public void initDataQuocChien()
    {
        // A reply that comes after another tab was chosen leaves that tab's panel.
        if (currentIndex != TAB_QUOCCHIEN)
        {
            return;
        }
        if (UserModel.getInstance().miniQuocChien.status < MiniQuocChien.STATUS_PLAYING)
        {
            int status = UserModel.getInstance().miniQuocChien.status;
            Object prefab = Resources.Load("Prefabs/NGUI/ChienTruongScene/QuocChien/PanelQuocChien", typeof(Object));
            // Any current panel is removed again here, since this also runs from a server reply.
            Destroy(currentPanel);
            currentPanel = NGUITools.AddChild(GameObject.Find("UI Root"), (GameObject)prefab);
        }
        else
        {
            // Once play has started, the war is shown in its own scene instead of a panel.
            LoadScene("QuocChienScene");
        }
    }

    public override void downloadComplete(int actionId, byte[] data)
    {
        base.downloadComplete(actionId, data);

        if (actionId == GGMethod.QUOCCHIEN_STATUS)
        {
            // The status reply is parsed into the user model before initDataQuocChien reads it.
            DsonParse.parseQuocChienStatus(data);
            initDataQuocChien();
        }
        else if (actionId == GGMethod.QUOCCHIEN_KINGDOM_STATUS)
        {
            UserModel.getInstance().miniQuocChien.kingdom = GGMethod.parse<Kingdom>(data);
            initDataQuocChien();
        }
    }
    void Update()
    {

    }
}
