/*
 * Wraps PlayerPrefs for the saved level, coin total, owned body and tool skins, and the selected
 * ones, with one persistent instance reachable through Instance. Ownership is stored under "body"
 * or "tool" plus the id, with value 1; unset keys read as 0.
 */
using UnityEngine;

public class CustomPlayerPref : MonoBehaviour
{
    public static CustomPlayerPref Instance;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            // A duplicate from a reloaded scene destroys itself, but the rest of Awake still runs.
            DestroyObject(gameObject);
        }
        // Item 1 of each kind is granted on first run, which matches the default of 1 returned for
        // the body and tool in use.
        if(GetSpecialBodyNum(1) == 0)
        {
            SetSpecialBodyNum(1);
        }
        if (GetSpecialToolNum(1) == 0)
        {
            SetSpecialToolNum(1);
        }
    }
    public int GetLevel()
    {
        // Defaults to 1 when never saved, so a fresh install starts at level 1.
        return PlayerPrefs.GetInt("level", 1);
    }
    public void SetLevel(int level)
    {
        PlayerPrefs.SetInt("level", level);
    }
    public int GetCoinNum()
    {
        // No default is given, so coins read as 0 until first saved.
        return PlayerPrefs.GetInt("coin");
    }
    public void SetCoinNum(int coinCount)
    {
        PlayerPrefs.SetInt("coin", coinCount);
    }
    /// <summary>
    /// 查看是否拥有此贴图，拥有返回1
    /// </summary>
    /// <param name="bodyId"></param>
    /// <returns></returns>
    public int GetSpecialBodyNum(int bodyId)
    {
        return PlayerPrefs.GetInt("body" + bodyId);
    }
    /// <summary>
    /// 拥有此贴图
    /// </summary>
    /// <param name="bodyId"></param>
    /// <returns></returns>
    public void SetSpecialBodyNum(int bodyId)
    {
         PlayerPrefs.SetInt("body" + bodyId,1);
    }

    public int GetCurUseBodyId()
    {
        return PlayerPrefs.GetInt("bodyUse", 1);
    }
    public void SetCurUseBodyId(int bodyId)
    {
        PlayerPrefs.SetInt("bodyUse", bodyId);
    }
    public int GetSpecialToolNum(int toolId)
    {
        return PlayerPrefs.GetInt("tool" + toolId);
    }
    public void SetSpecialToolNum(int toolId)
    {
        PlayerPrefs.SetInt("tool" + toolId,1);
    }
    public int GetCurUseToolId()
    {
        return PlayerPrefs.GetInt("toolUse", 1);
    }
    public void SetCurUseToolId(int toolId)
    {
        PlayerPrefs.SetInt("toolUse", toolId);
    }
}
