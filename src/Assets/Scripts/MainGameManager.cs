using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Scene-wide access point for the panels and player. Each call checks its field, so unassigned
/// references are skipped without error.
/// </summary>
public class MainGameManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and never cleared; the last manager to wake wins. Callers check it for null
    /// because a scene may have none.
    /// </summary>
    public static MainGameManager Instance;
    [SerializeField] private MainPanel mainPanel; //主界面
    [SerializeField] private ChoicePanel choicePanel; //选择界面
    [SerializeField] private NoMoneyPanel noMoneyPanel; //没钱提示
    [SerializeField] private BuySuccessPanel buySuccessPanel; //购买成功提示
    [SerializeField] private MainPlayer mainPlayer; //主角


    private void Awake()
    {
        Instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }


    /// <summary>
    /// 更新主界面的金币数量
    /// </summary>
    /// <param name="coinCount"></param>
    public void UpdateMainUICoinCount(int coinCount)
    {
        if (mainPanel != null)
        {
            mainPanel.CoinCount = coinCount;
        }
    }

    public void ShowNoMoneyPanel(bool isShow)
    {
        if (noMoneyPanel != null)
        {
            noMoneyPanel.Show(isShow);
        }
    }

    public void ShowBuySuccessPanel(bool isShow)
    {
        if (buySuccessPanel != null)
        {
            buySuccessPanel.Show(isShow);
        }
    }

    /// <summary>
    /// 更新主角物体
    /// </summary>
    /// <param name="sprite"></param>
    public void UpdateMainPlayerBody(Sprite sprite)
    {
        if (mainPlayer != null)
        {
            mainPlayer.UpdateBodyImg(sprite);
        }
    }

    /// <summary>
    /// 更新主角的工具
    /// </summary>
    /// <param name="toolId"></param>
    public void UpdateMainPlayerTool(int toolId)
    {
        if (mainPlayer != null)
        {
            mainPlayer.UpdateTool(toolId);
        }
    }
}
