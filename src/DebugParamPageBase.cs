/*
 * Base for debug pages that lay out a vertical list of labelled value rows and move values between
 * those rows, game objects and PlayerPrefs. Subclasses build rows with CreateText and
 * CreateContent, and each row is stored in contentDict under the PlayerPrefs key it saves to. The
 * load helpers read PlayerPrefs using -1 as a missing marker. The RB/PM helpers write row values
 * into a prefab's Rigidbody and a PhysicMaterial asset, and the log helpers print either row
 * values or live component values. Awake must run before any row is created, since it loads the
 * row prefabs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public abstract class DebugParamPageBase : StatableMonoBehaviour
{
    /// <summary>
    /// Suffixes for Rigidbody and PhysicMaterial keys; the RB/PM helpers prepend a per-page prefix,
    /// so prefix "X" gives "XRB.Mass", letting several pages store the same fields apart.
    /// </summary>
    protected static readonly string KeyRBMass = "RB.Mass";
    protected static readonly string KeyRBDrag = "RB.Drag";
    protected static readonly string KeyRBAngularDrag = "RB.AngularDrag";

    protected static readonly string KeyPMDynamicFriction = "PM.DynamicFriction";
    protected static readonly string KeyPMStaticFriction = "PM.StaticFriction";
    protected static readonly string KeyPMBounciness = "PM.Bounciness";
    protected static readonly string KeyPMFrictionCombine = "PM.FrictionCombine";
    protected static readonly string KeyPMBounceCombine = "PM.BounceCombine";

    /// <summary>
    /// Filled by LoadPrefabAndPhysicMaterial; null means the page has no Rigidbody, and its rows
    /// are then replaced by a "なし" label.
    /// </summary>
    public Rigidbody rb;
    public PhysicMaterial pm; // PhysicMaterialはリソース読み込み

    private GameObject textPrefab;
    private GameObject contentPrefab;

    /// <summary>
    /// Maps a storage key to its row; Add throws on a duplicate key, and the indexer lookups in the
    /// Set and Save helpers throw if the row was never created.
    /// </summary>
    protected Dictionary<string, DebugParamContent> contentDict = new Dictionary<string, DebugParamContent>();
    private List<DebugParamContent> contents = new List<DebugParamContent>();
    /// <summary>
    /// Starts at 0 and only decreases: NextLine subtracts LineHeight before each element, so the
    /// first sits at y -50, the second at -100, and so on.
    /// </summary>
    private float nextLineY;
    private const float LineHeight = 50f;

    protected DPCDPhysicMaterial dpcdPM = new DPCDPhysicMaterial();

    protected DPCDBool dpcdBool = new DPCDBool();

    public abstract void SetParamsFromContents(); // Contentから、そのページのゲーム内で使われるパラメータに渡す
    public abstract void LoadParamsFromSaveData(); // セーブデータからロードして、ページで表示するデータをロード
    public abstract string CreateAllLog(); // ログ作成

    /// <summary>
    /// このページを手前に表示
    /// </summary>
    public void Show()
    {
        transform.SetAsLastSibling();
    }

    protected virtual void Awake()
    {
        textPrefab = (GameObject)Resources.Load("Prefabs/Debug/DebugTextOnly");
        contentPrefab = (GameObject)Resources.Load("Prefabs/Debug/DebugParamContent");
    }

    void NextLine()
    {
        nextLineY -= LineHeight;
    }

    protected void CreateText(string title)
    {
        NextLine();

        GameObject prefabRes = GameObject.Instantiate(textPrefab);
        // Passing false keeps the prefab's local position, rotation and scale relative to the
        // page, so only y is overwritten afterwards.
        prefabRes.transform.SetParent(transform, false);

        Vector3 pos = prefabRes.transform.localPosition;
        pos.y = nextLineY;
        prefabRes.transform.localPosition = pos;

        Text text = prefabRes.GetComponent<Text>();
        text.text = title;
    }

    protected void CreateContent(string key,
        string title, /* createTextと同じ*/
        float startValue, float min, float max, int digit, float unit, DebugParamContent.Delegate dg = null)
    {
        NextLine();

        GameObject prefabRes = GameObject.Instantiate(contentPrefab);
        DebugParamContent dpc = prefabRes.GetComponent<DebugParamContent>();

        // 作成したパーツをリストに保持
        contents.Add(dpc);

        // 表示するための初期化
        dpc.transform.SetParent(transform, false);
        Vector3 pos = dpc.transform.localPosition;
        pos.y = nextLineY;
        dpc.transform.localPosition = pos;
        // ManualInit receives the range, digit count and step; dg, when given, supplies the
        // display text for the value.
        dpc.ManualInit(title, startValue, min, max, digit, unit, dg);

        // アクセスのためにＤｉｃｔに格納しておいて、ページ側から値の取り出し時に参照する
        contentDict.Add(key, dpc);
    }

    // bool値を作成＆登録する
    protected void CreateContentBool(string key, string title, bool startValue)
    {
        // Bools are stored as 0 or 1 in a 0 to 1 row with step 1, and dpcdBool shows them as
        // "false" or "true".
        float fVal = 0f;
        if (startValue)
        {
            fVal = 1f;
        }

        CreateContent(key, title, fVal,
            0f, 1f, 1, 1f, dpcdBool);
    }

    protected void LoadAndCreateRBandPM(string uniquePrefixKey, string prefabPath, string pmPath)
    {
        // Loads first and then builds rows, so the rows take their start values from rb and pm as
        // LoadParamsFromSaveData has left them.
        LoadPrefabAndPhysicMaterial(prefabPath, pmPath);
        CreateRBandPMContent(uniquePrefixKey);
    }

    protected void LoadPrefabAndPhysicMaterial(string prefabPath, string pmPath)
    {
        // An empty path skips loading and leaves the field as it was; a path that loads nothing
        // makes the GetComponent call throw.
        if (prefabPath != string.Empty)
        {
            GameObject prefabRes = (GameObject)Resources.Load(prefabPath);
            // This is the component on the prefab asset itself, not on a scene instance.
            rb = prefabRes.GetComponent<Rigidbody>();
        }

        if (pmPath != string.Empty)
        {
            pm = (PhysicMaterial)Resources.Load(pmPath);
        }
        // Calls the subclass's loader, so saved values can be applied to rb and pm before rows
        // read them.
        LoadParamsFromSaveData();
    }

    protected void CreateRBandPMContent(string uniquePrefixKey)
    {
        CreateText("Rigidbody (max 999)");
        // Rows exist only for a component present now, so SaveRBandPM's null checks must match
        // this state or its lookups throw.
        if(rb == null)
        {
            CreateText("なし");
        }
        else
        {
            // Mass is kept at 1 or more while the drags may be 0; all three use one decimal and a
            // 0.1 step.
            CreateContent(uniquePrefixKey + KeyRBMass, "Mass:", rb.mass, 1f, 999f, 1, 0.1f);
            CreateContent(uniquePrefixKey + KeyRBDrag, "Drag:", rb.drag, 0f, 999f, 1, 0.1f);
            CreateContent(uniquePrefixKey + KeyRBAngularDrag, "AngularDrag:", rb.angularDrag, 0f, 999f, 1, 0.1f);
        }

        CreateText("PhysicMaterial (max 1.0)");
        if (pm == null)
        {
            CreateText("なし");
        }
        else
        {
            CreateContent(uniquePrefixKey + KeyPMDynamicFriction, "DynamicFriction:", pm.dynamicFriction, 0f, 1f, 2, 0.01f);
            CreateContent(uniquePrefixKey + KeyPMStaticFriction, "StaticFriction:", pm.staticFriction, 0f, 1f, 2, 0.01f);
            CreateContent(uniquePrefixKey + KeyPMBounciness, "Bounciness:", pm.bounciness, 0f, 1f, 2, 0.01f);
            // Combine modes are edited as their enum numbers, 0 to 3 in steps of 1, which covers
            // Unity's four PhysicMaterialCombine values; dpcdPM shows their names.
            CreateContent(uniquePrefixKey + KeyPMFrictionCombine, "FrictionCombine:", (float)pm.frictionCombine, 0f, 3f, 1, 1f, dpcdPM);
            CreateContent(uniquePrefixKey + KeyPMBounceCombine, "BounceCombine:", (float)pm.bounceCombine, 0f, 3f, 1, 1f, dpcdPM);
        }
    }

    protected bool LoadOneParamFloat(string fromKey, ref float toParam)
    {
        // -1 marks a missing key: any stored value of 0 or more is copied, while a missing or
        // negative one returns false and leaves toParam untouched. This works because every row
        // range built here starts at 0 or above.
        float getVal = PlayerPrefs.GetFloat(fromKey, -1f);
        if (getVal >= 0)
        {
            toParam = getVal;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Built on the float loader, so a missing key leaves toParam unchanged; a stored 1 gives true
    /// and a stored 0 gives false.
    /// </summary>
    protected bool LoadOneParamBool(string fromKey, ref bool toParam)
    {
        float getfVal = 0;
        if (LoadOneParamFloat(fromKey, ref getfVal))
        {
            // 取り出せたらboolに変換
            bool getbVal = false;
            if (getfVal > 0)
            {
                getbVal = true;
            }
            toParam = getbVal;
            return true;
        }
        return false;
    }

    protected void SetOneParamBool(string contentKey, ref bool toParam)
    {
        // Any value above 0 is true, matching LoadOneParamBool and DPCDBool.
        float getfVal = contentDict[contentKey].Value;
        bool getbVal = false;
        if (getfVal > 0)
        {
            getbVal = true;
        }
        toParam = getbVal;
    }

    /// <summary>
    /// The ref parameters hide the rb and pm fields, so the caller's objects are changed. Values go
    /// into the components first, then into PlayerPrefs under the same prefixed keys, and the flush
    /// to disk is left to DebugParamManager.SaveParams.
    /// </summary>
    protected void SaveRBandPM(string uniquePrefixKey, ref Rigidbody rb, ref PhysicMaterial pm)
    {
        if (rb != null)
        {
            rb.mass = contentDict[uniquePrefixKey + KeyRBMass].Value;
            rb.drag = contentDict[uniquePrefixKey + KeyRBDrag].Value;
            rb.angularDrag = contentDict[uniquePrefixKey + KeyRBAngularDrag].Value;
        }

        if (pm != null)
        {
            pm.dynamicFriction = contentDict[uniquePrefixKey + KeyPMDynamicFriction].Value;
            pm.staticFriction = contentDict[uniquePrefixKey + KeyPMStaticFriction].Value;
            pm.bounciness = contentDict[uniquePrefixKey + KeyPMBounciness].Value;
            // Casting the float to the enum truncates, so a row value of 2 gives
            // PhysicMaterialCombine.Minimum.
            pm.frictionCombine = (PhysicMaterialCombine)contentDict[uniquePrefixKey + KeyPMFrictionCombine].Value;
            pm.bounceCombine = (PhysicMaterialCombine)contentDict[uniquePrefixKey + KeyPMBounceCombine].Value;
        }

        if (rb != null)
        {
            PlayerPrefs.SetFloat(uniquePrefixKey + KeyRBMass, contentDict[uniquePrefixKey + KeyRBMass].Value);
            PlayerPrefs.SetFloat(uniquePrefixKey + KeyRBDrag, contentDict[uniquePrefixKey + KeyRBDrag].Value);
            PlayerPrefs.SetFloat(uniquePrefixKey + KeyRBAngularDrag, contentDict[uniquePrefixKey + KeyRBAngularDrag].Value);
        }

        if (pm != null)
        {
            PlayerPrefs.SetFloat(uniquePrefixKey + KeyPMDynamicFriction, contentDict[uniquePrefixKey + KeyPMDynamicFriction].Value);
            PlayerPrefs.SetFloat(uniquePrefixKey + KeyPMStaticFriction, contentDict[uniquePrefixKey + KeyPMStaticFriction].Value);
            PlayerPrefs.SetFloat(uniquePrefixKey + KeyPMBounciness, contentDict[uniquePrefixKey + KeyPMBounciness].Value);
            PlayerPrefs.SetFloat(uniquePrefixKey + KeyPMFrictionCombine, contentDict[uniquePrefixKey + KeyPMFrictionCombine].Value);
            PlayerPrefs.SetFloat(uniquePrefixKey + KeyPMBounceCombine, contentDict[uniquePrefixKey + KeyPMBounceCombine].Value);
        }
    }

    /// <summary>
    /// Each key is checked on its own against the -1 marker, so a partial save overrides only the
    /// fields it holds.
    /// </summary>
    protected void LoadRBandPM(string uniquePrefixKey, ref Rigidbody rb, ref PhysicMaterial pm)
    {
        if (rb != null)
        {
            float rbMass = PlayerPrefs.GetFloat(uniquePrefixKey + KeyRBMass, -1f);
            if (rbMass >= 0)
            {
                rb.mass = rbMass;
            }

            float rbDrag = PlayerPrefs.GetFloat(uniquePrefixKey + KeyRBDrag, -1f);
            if (rbDrag >= 0)
            {
                rb.drag = rbDrag;
            }

            float rbAngularDrag = PlayerPrefs.GetFloat(uniquePrefixKey + KeyRBAngularDrag, -1f);
            if (rbAngularDrag >= 0)
            {
                rb.angularDrag = rbAngularDrag;
            }
        }

        if (pm != null)
        {
            float pmDynamicFriction = PlayerPrefs.GetFloat(uniquePrefixKey + KeyPMDynamicFriction, -1f);
            if (pmDynamicFriction >= 0)
            {
                pm.dynamicFriction = pmDynamicFriction;
            }

            float pmStaticFriction = PlayerPrefs.GetFloat(uniquePrefixKey + KeyPMStaticFriction, -1f);
            if (pmStaticFriction >= 0)
            {
                pm.staticFriction = pmStaticFriction;
            }

            float pmBounciness = PlayerPrefs.GetFloat(uniquePrefixKey + KeyPMBounciness, -1f);
            if (pmBounciness >= 0)
            {
                pm.bounciness = pmBounciness;
            }

            float pmFrictionCombine = PlayerPrefs.GetFloat(uniquePrefixKey + KeyPMFrictionCombine, -1f);
            if (pmFrictionCombine >= 0)
            {
                pm.frictionCombine = (PhysicMaterialCombine)pmFrictionCombine;
            }

            float pmBounceCombine = PlayerPrefs.GetFloat(uniquePrefixKey + KeyPMBounceCombine, -1f);
            if (pmBounceCombine >= 0)
            {
                pm.bounceCombine = (PhysicMaterialCombine)pmBounceCombine;
            }
        }
    }

    protected string CreateOneLog(string contentKey)
    {
        float val = contentDict[contentKey].Value;
        // Uses the key itself as the label, so for "SpeedZMin" with a row value of 1.5 the line is
        // "SpeedZMin : 1.5" plus a newline.
        string log = contentKey + " : " + val.ToString() + "\n";
        return log;
    }

    protected string CreateRBandPMLog()
    {
        return CreateRigidbodyLog() + CreatePhysicMaterialLog();
    }

    protected string CreateRigidbodyLog()
    {
        // Reads the live rb rather than the rows and labels with the unprefixed keys, so it
        // reports what the component currently holds.
        string log = string.Empty;
        if(rb == null)
        {
            log = "No Rigidbody\n";
        }
        else
        {
            log += KeyRBMass + " : " + rb.mass.ToString() + "\n";
            log += KeyRBDrag + " : " + rb.drag.ToString() + "\n";
            log += KeyRBAngularDrag + " : " + rb.angularDrag.ToString() + "\n";
        }
        return log;
    }

    protected string CreatePhysicMaterialLog()
    {
        // Combine modes print as enum names through ToString.
        string log = string.Empty;
        if (pm == null)
        {
            log = "No PhysicMaterial\n";
        }
        else
        {
            log += KeyPMDynamicFriction + " : " + pm.dynamicFriction.ToString() + "\n";
            log += KeyPMStaticFriction + " : " + pm.staticFriction.ToString() + "\n";
            log += KeyPMBounciness + " : " + pm.bounciness.ToString() + "\n";
            log += KeyPMFrictionCombine + " : " + pm.frictionCombine.ToString() + "\n";
            log += KeyPMBounceCombine + " : " + pm.bounceCombine.ToString() + "\n";
        }
        return log;
    }

    /// <summary>
    /// Display text for combine-mode rows: the value is truncated to an enum member and named, and
    /// a value matching no member gives an empty string.
    /// </summary>
    public class DPCDPhysicMaterial : DebugParamContent.Delegate
    {
        public override string GetEnumText(float val)
        {
            string text = string.Empty;
            switch ((PhysicMaterialCombine)val)
            {
                case PhysicMaterialCombine.Average:
                    text = "Average";
                    break;
                case PhysicMaterialCombine.Minimum:
                    text = "Minimum";
                    break;
                case PhysicMaterialCombine.Maximum:
                    text = "Maximum";
                    break;
                case PhysicMaterialCombine.Multiply:
                    text = "Multiply";
                    break;
            }
            return text;
        }
    }

    /// <summary>
    /// Display text for bool rows: above 0 is "true", anything else "false".
    /// </summary>
    public class DPCDBool : DebugParamContent.Delegate
    {
        public override string GetEnumText(float val)
        {
            string text = "false";
            if (val > 0f)
            {
                text = "true";
            }
            return text;
        }
    }
}
