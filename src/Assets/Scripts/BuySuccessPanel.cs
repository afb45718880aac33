using UnityEngine;

/// <summary>
/// Show toggles the whole GameObject, so hiding it also stops its scripts.
/// </summary>
public class BuySuccessPanel : MonoBehaviour
{
    private void Awake()
    {
    }

    public void Show(bool isShow)
    {
        gameObject.SetActive(isShow);
    }

    
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
