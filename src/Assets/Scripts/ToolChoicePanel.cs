/*
 * Runs the buy-and-equip flow for tools: it shows price, picture and attack, and keeps ownership
 * and the equipped tool in CustomPlayerPref. Setting ToolId redraws through
 * UpdateChoiceToolInfoUI, which also rebuilds the main player's tool through MainGameManager.
 * Start loads the stored equipped tool id, so Awake's lookup of buyText has to happen first.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ToolChoicePanel : MonoBehaviour
{
    public List<PlayerToolInfo> playerToolInfos = new List<PlayerToolInfo>();
    /// <summary>
    /// This starts at 0 until Start replaces it with the stored id. Navigation assumes ids run from
    /// 1 to the list's count.
    /// </summary>
    private int toolId;

    private PlayerToolInfo curSelectPlayerToolInfo; //当前工具信息
    public Text priceText; //工具价格 
    public Image img; //图像
    public Text attackText; //攻击文字
    private Text buyText; //买要信息
    public Button preBtn;
    public Button nextBtn;
    public Button buyBtn;

    /// <summary>
    /// Every set redraws the panel and re-creates the main player's tool, even when the value is
    /// unchanged.
    /// </summary>
    public int ToolId
    {
        get { return toolId; }
        set
        {
            toolId = value;
            Debug.Log("toolId == " + value);
            UpdateChoiceToolInfoUI(value);
        }
    }


    private void Awake()
    {
        preBtn.onClick.AddListener(OnPreBtnClick);
        nextBtn.onClick.AddListener(OnNextBtnClick);
        buyBtn.onClick.AddListener(OnBuyBtnClick);
        // The label is cached once because both the redraw and the buy handler change its text.
        buyText = buyBtn.GetComponentInChildren<Text>();
    }

    private void OnDestroy()
    {
        preBtn.onClick.RemoveListener(OnPreBtnClick);
        nextBtn.onClick.RemoveListener(OnNextBtnClick);
        buyBtn.onClick.RemoveListener(OnBuyBtnClick);
    }


    private void OnPreBtnClick()
    {
        if (ToolId <= 1) //判断编号
        {
            ToolId = 1;
            return;
        }

        ToolId--;
    }

    private void OnNextBtnClick()
    {
        // With 3 tools and ToolId 3, pressing next reassigns 3 and only refreshes. Pressing prev
        // at 1 behaves the same way.
        if (ToolId >= playerToolInfos.Count) //判断编号
        {
            ToolId = playerToolInfos.Count;
            return;
        }

        ToolId++;
    }


    private void OnBuyBtnClick()
    {
        Debug.Log("点击购买：" + ToolId + " 工具");
        //如果已经购买过 那么 就不要钱交，否则扣除钱

        if (CustomPlayerPref.Instance.GetSpecialToolNum(ToolId) == 1) //购买过
        {
            // An owned tool that is not equipped gets equipped. An already equipped tool is left
            // as it is.
            if (CustomPlayerPref.Instance.GetCurUseToolId() != ToolId)
            {
                CustomPlayerPref.Instance.SetCurUseToolId(ToolId);
                buyText.text = "使用中";
            }
        }
        else
        {
            int coinNum = CustomPlayerPref.Instance.GetCoinNum();
            // 150 coins against a price of 150 is enough and leaves 0. The new total is saved by
            // MainPanel's CoinCount setter, reached through UpdateMainUICoinCount.
            if (coinNum >= curSelectPlayerToolInfo.price)
            {
                coinNum -= curSelectPlayerToolInfo.price;
                //更新主界面UI 的钱数
                if (MainGameManager.Instance != null)
                {
                    MainGameManager.Instance.UpdateMainUICoinCount(coinNum);
                }

                // Ownership is recorded before the success panel shows, and the bought tool is
                // then equipped at once.
                CustomPlayerPref.Instance.SetSpecialToolNum(ToolId);

                if (MainGameManager.Instance != null)
                {
                    MainGameManager.Instance.ShowBuySuccessPanel(true);
                }

                priceText.gameObject.SetActive(false);
                buyText.text = "使用中";

                //使用他
                CustomPlayerPref.Instance.SetCurUseToolId(ToolId);
                return;
            }


            if (MainGameManager.Instance != null)
            {
                MainGameManager.Instance.ShowNoMoneyPanel(true);
            }
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        ToolId = CustomPlayerPref.Instance.GetCurUseToolId();
    }


    private void UpdateChoiceToolInfoUI(int toolId)
    {
        if (playerToolInfos == null || playerToolInfos.Count == 0)
        {
            return;
        }

        // The lookup is by id, so an id missing from the list sets curSelectPlayerToolInfo to null
        // and leaves the labels as they were.
        curSelectPlayerToolInfo = playerToolInfos.Find(t => t.id == toolId);

        if (curSelectPlayerToolInfo == null)
        {
            return;
        }

        priceText.text = curSelectPlayerToolInfo.price.ToString();
        img.sprite = curSelectPlayerToolInfo.sprite;
        attackText.text = "攻击力:" + curSelectPlayerToolInfo.attack;

        //判断当前编号对应工具 是否已经购买过了
        int specialToolNum = CustomPlayerPref.Instance.GetSpecialToolNum(toolId);
        // An owned tool (value 1) hides its price and reads 使用, otherwise 购买 is shown. 使用中 wins
        // when this tool is equipped.
        priceText.gameObject.SetActive(specialToolNum != 1);
        buyText.text = specialToolNum == 1 ? "使用" : "购买";
        if (toolId == CustomPlayerPref.Instance.GetCurUseToolId())
        {
            buyText.text = "使用中";
        }

        if (MainGameManager.Instance != null)
        {
            // Each redraw spawns a fresh tool on the main player through MainPlayer.UpdateTool,
            // which indexes its prefabs by toolId - 1.
            MainGameManager.Instance.UpdateMainPlayerTool(toolId);
        }
    }
}
