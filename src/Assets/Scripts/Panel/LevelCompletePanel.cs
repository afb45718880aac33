using UnityEngine;

public class LevelCompletePanel : MonoBehaviour
{
    /// <summary>
    /// Toggles the whole GameObject, so hiding it also stops its Update.
    /// </summary>
    public void Show(bool isShow)
    {
        gameObject.SetActive(isShow);
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
