/*
 * Drives a debug panel whose child pages under "Pages" each edit a set of tuning values.
 * Visibility is held in a static flag, so it survives when a new instance is created. Awake places
 * the panel from that flag, collects the pages and brings one to the front. The toggle button
 * shows a hidden panel. When the panel is already shown, the button has every page push its values
 * into the game and PlayerPrefs, flushes PlayerPrefs once, hides the panel and requests the "Game"
 * level.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DebugParamManager : StatableMonoBehaviour
{
    private Vector3 startPosition;
    private GameObject pagesObj;

    // 起動中で保持している現在のインデックス
    static int currentPageIndex = 0;

    public enum DebugPrefabType
    {
        Pin,
        Ground,
        Block,
        BlockStatic,
        BSAround,
        Bumper
    }

    List<DebugParamPageBase> pages = new List<DebugParamPageBase>();

    /// <summary>
    /// Seeded once from DebugManager.paramVisible when the class is first used; after that only
    /// ShowPanel and HidePanel change it.
    /// </summary>
    static bool isVisible = DebugManager.paramVisible;

    public void LoadAllData()
    {
        foreach (DebugParamPageBase page in pages)
        {
            page.LoadParamsFromSaveData();
        }
    }

    /// <summary>
    /// Finds the page by a fixed child name under Pages, so it must run after Awake has set
    /// pagesObj; an enum value with no case returns null.
    /// </summary>
    public DebugParamPageBase GetPage(DebugPrefabType type)
    {
        DebugParamPageBase page = null;
        switch (type)
        {
            case DebugPrefabType.Pin:
                page = pagesObj.transform.FindChild("DebugParamPagePin").GetComponent<DebugParamPageBase>();
                break;
            case DebugPrefabType.Ground:
                page = pagesObj.transform.FindChild("DebugParamPageGround").GetComponent<DebugParamPageBase>();
                break;
            case DebugPrefabType.Block:
                page = pagesObj.transform.FindChild("DebugParamPageBlock").GetComponent<DebugParamPageBase>();
                break;
            case DebugPrefabType.BlockStatic:
                page = pagesObj.transform.FindChild("DebugParamPageBlockStatic").GetComponent<DebugParamPageBase>();
                break;
            case DebugPrefabType.BSAround:
                page = pagesObj.transform.FindChild("DebugParamPageBlockStaticAround").GetComponent<DebugParamPageBase>();
                break;
            case DebugPrefabType.Bumper:
                page = pagesObj.transform.FindChild("DebugParamPageBumper").GetComponent<DebugParamPageBase>();
                break;
        }

        return page;
    }

    void Awake()
    {
        startPosition = transform.localPosition;

        if (isVisible)
        {
            ShowPanel();
        }
        else
        {
            HidePanel();
        }

        pagesObj = transform.FindChild("Pages").gameObject;
        foreach (Transform child in pagesObj.transform)
        {
            // Pages keep their child order, which is the order LoadAllData and SaveParams visit
            // them in.
            pages.Add(child.GetComponent<DebugParamPageBase>());
        }

        // Show only moves the page to the last sibling, so it is drawn above the other pages.
        pages[currentPageIndex].Show();
    }

    void Update()
    {

    }

    void ShowPanel()
    {
        isVisible = true;
        transform.localPosition = startPosition;
    }

    void HidePanel()
    {
        isVisible = false;
        Vector3 pos = startPosition;
        // Hiding shifts the panel 2000 units right of its start position instead of disabling it.
        pos.x += 2000;
        transform.localPosition = pos;
    }

    void SaveParams()
    {
        foreach (DebugParamPageBase page in pages)
        {
            page.SetParamsFromContents();
        }
        PlayerPrefs.Save();
    }

    public void OnDebugParamButtonClicked()
    {
        if (isVisible)
        {
            SaveParams();
            HidePanel();
            SceneFade.LoadLevel("Game", 0.1f);
        }
        else
        {
            ShowPanel();
        }
    }

    public void OnDebugParamResetAllButtonClicked()
    {
        // Deletes every PlayerPrefs key, not only debug ones; live values and rows are left as
        // they are, and later loads find no keys and keep the current values.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();
        Debug.Log("Deleted all PlayerPrefs data!");
    }
}
