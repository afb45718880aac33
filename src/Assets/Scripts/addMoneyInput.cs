using UnityEngine;

public class addMoneyInput : MonoBehaviour
{
    //输入对应值会增加
    public string coinName = "coin";
    //增加的货币数量
    public int coinAddCount = 1000;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Delete wipes every saved key, including level, coins and owned bodies. Insert adds
        // coinAddCount to coinName.
        if (Input.GetKeyDown(KeyCode.Delete))
        {
            PlayerPrefs.DeleteAll();
        }
        else if (Input.GetKeyDown(KeyCode.Insert))
        {
            PlayerPrefs.SetInt(coinName, PlayerPrefs.GetInt(coinName) + coinAddCount);
        }
    }
}
