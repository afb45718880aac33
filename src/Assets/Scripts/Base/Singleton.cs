/*
 * Gives each subclass T one shared instance, created on first access. It looks for a scene object
 * named after T, creates it if absent, then reuses the T component there or adds one.
 */
using UnityEngine;

public abstract class Singleton<T> : MonoBehaviour where T : Singleton<T>
{
    protected static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                string typeName = typeof(T).Name;
                var obj = GameObject.Find(typeName);
                // Only a newly created object is marked persistent; a found one keeps its scene
                // lifetime.
                if (obj == null)
                {
                    obj = new GameObject(typeName);
                    //防止场景切换时被销毁;
                    GameObject.DontDestroyOnLoad(obj);
                }
                //生成T 单例脚本;
                _instance = obj.GetComponent<T>();
                if (_instance == null)
                {
                    _instance = obj.AddComponent<T>();
                }
            }
            return _instance;
        }
    }
}
