/*
 * Lets the player step through body options, shows each one's price, picture and health, and buys
 * or equips the chosen one. Every assignment to BodyId redraws the panel through
 * UpdateChoiceBodyInfoUI, which also sends the body sprite to the main player through
 * MainGameManager. Ownership and the equipped body are kept in CustomPlayerPref, where
 * GetSpecialBodyNum returning 1 means owned. Start seeds BodyId from the stored equipped body, so
 * Awake must have found buyText first.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BodyChoicePanel : MonoBehaviour
{
    public List<PlayerBodyInfo> playerBodyInfos = new List<PlayerBodyInfo>();
    /// <summary>
    /// Start overwrites this; the prev and next clamps assume ids run from 1 to the list's count.
    /// </summary>
    private int bodyId = 1;
    private PlayerBodyInfo curSelectPlayerBodyInfo; //当前选择的身体信息
    public Text priceText; //价格信息
    public Image img; //图像
    public Text healthText; //血量信息
    private Text buyText; //买要信息
    public Button preBtn;
    public Button nextBtn;
    public Button buyBtn;

    /// <summary>
    /// Any set redraws the UI, even to the same value, and the clamping branches in the button
    /// handlers rely on that.
    /// </summary>
    public int BodyId
    {
        get { return bodyId; }
        set
        {
            bodyId = value;
            Debug.Log("bodyId=====" + value);
            UpdateChoiceBodyInfoUI(value);
        }
    }


    private void Awake()
    {
        preBtn.onClick.AddListener(OnPreBtnClick);
        nextBtn.onClick.AddListener(OnNextBtnClick);
        buyBtn.onClick.AddListener(OnBuyBtnClick);
        // The buy button's label is found once here because both the redraw and the buy handler
        // write to it.
        buyText = buyBtn.GetComponentInChildren<Text>();
    }


    private void Start()
    {
        BodyId = CustomPlayerPref.Instance.GetCurUseBodyId();
    }

    private void OnDestroy()
    {
        preBtn.onClick.RemoveListener(OnPreBtnClick);
        nextBtn.onClick.RemoveListener(OnNextBtnClick);
        buyBtn.onClick.RemoveListener(OnBuyBtnClick);
    }


    /// <summary>
    /// 更新选择购买身体 选择 信息
    /// </summary>
    /// <param name="bodyId"></param>
    private void UpdateChoiceBodyInfoUI(int bodyId)
    {
        if (playerBodyInfos == null || playerBodyInfos.Count == 0)
        {
            return;
        }

        // The lookup is by id, not by index, so list order does not matter. An unknown id sets
        // curSelectPlayerBodyInfo to null and leaves the labels unchanged.
        curSelectPlayerBodyInfo = playerBodyInfos.Find(t => t.id == bodyId);
        if (curSelectPlayerBodyInfo == null)
        {
            return;
        }

        priceText.text = curSelectPlayerBodyInfo.price.ToString();
        img.sprite = curSelectPlayerBodyInfo.sprite;
        healthText.text = "血量:" + curSelectPlayerBodyInfo.health;

        int specialBodyNum = CustomPlayerPref.Instance.GetSpecialBodyNum(bodyId);
        // An owned body hides its price and reads 使用, otherwise 购买 is shown. 使用中 overrides both
        // when this body is the equipped one.
        priceText.gameObject.SetActive(specialBodyNum != 1);
        buyText.text = specialBodyNum == 1 ? "使用" : "购买";
        if (bodyId == CustomPlayerPref.Instance.GetCurUseBodyId())
        {
            buyText.text = "使用中";
        }

        if (MainGameManager.Instance != null)
        {
            // Browsing alone changes the main player's sprite, even for a body that has not been
            // bought.
            MainGameManager.Instance.UpdateMainPlayerBody(curSelectPlayerBodyInfo.sprite);
        }
    }

    private void OnPreBtnClick()
    {
        if (BodyId <= 1) //判断编号
        {
            BodyId = 1;
            return;
        }

        BodyId--;
    }

    private void OnNextBtnClick()
    {
        // With 4 entries and BodyId 4, pressing next reassigns 4, which only refreshes the panel.
        if (BodyId >= playerBodyInfos.Count) //判断编号
        {
            BodyId = playerBodyInfos.Count;
            return;
        }

        BodyId++;
    }


    private void OnBuyBtnClick()
    {
        Debug.Log("点击购买===" + BodyId + "机械身体");
        //如果已经购买过 那么 就不要钱交，否则扣除钱

        if (CustomPlayerPref.Instance.GetSpecialBodyNum(BodyId) == 1) //购买过
        {
            // An owned body that is not equipped gets equipped. An already equipped body is left
            // as it is.
            if (CustomPlayerPref.Instance.GetCurUseBodyId() != BodyId)
            {
                CustomPlayerPref.Instance.SetCurUseBodyId(BodyId);
                buyText.text = "使用中";
            }
        }
        else
        {
            int coinNum = CustomPlayerPref.Instance.GetCoinNum();
            // With 300 coins and a price of 200, 100 is left. That total is saved only through
            // UpdateMainUICoinCount, whose MainPanel.CoinCount setter writes it to
            // CustomPlayerPref.
            if (coinNum >= curSelectPlayerBodyInfo.price)
            {
                coinNum -= curSelectPlayerBodyInfo.price;
                //更新主界面UI 的钱数
                if (MainGameManager.Instance != null)
                {
                    MainGameManager.Instance.UpdateMainUICoinCount(coinNum);
                }

                // The body is marked owned before the success panel shows, then equipped at once,
                // so the price is hidden like any owned body's.
                CustomPlayerPref.Instance.SetSpecialBodyNum(BodyId);
                if (MainGameManager.Instance != null)
                {
                    MainGameManager.Instance.ShowBuySuccessPanel(true);
                }

                priceText.gameObject.SetActive(false);
                buyText.text = "使用中";

                //使用他
                CustomPlayerPref.Instance.SetCurUseBodyId(BodyId);
                return;
            }

            if (MainGameManager.Instance != null)
            {
                MainGameManager.Instance.ShowNoMoneyPanel(true);
            }
        }
    }
}
