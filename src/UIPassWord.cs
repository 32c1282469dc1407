/*
 * Drives a six-digit payment password keypad page. Initial loads the model, takes PayData from the
 * data context, then binds elements, handlers and texts in that order, because later steps use
 * what earlier ones found. Digit presses push onto _pwdList and redraw six dots; the sixth digit
 * starts a throttled pay request sent as JSON through StoneBridge. The reply reaches
 * OnCallPayInterfaceResult and, when accepted, leads to a result query answered in
 * OnQueryPayResult. A lock reply is stored in the QueryPayInfo instance, so later openings start
 * locked.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using VRPayScripts.Common;
using UnityEngine.UI;
using System.Text;
using LightCore;
using VRPayScripts.Pay;

public class UIPassWord : UIPage
{
    /// <summary>
    /// Element references filled by InitElement; every later step reads them from here.
    /// </summary>
    private PassWordView view;
    private const string Tag = "UIPassWord";

    /// <summary>
    /// The pay type chosen earlier, taken from PayData. It supplies the display name, payType and
    /// sequenceNo, and stays null when the data context is not PayData.
    /// </summary>
    private PayTypeEntity selectedEntity;

    /// <summary>
    /// The data context cast to PayData, or null. It feeds the account and amount texts and is
    /// passed on to the success page.
    /// </summary>
    private PayData payDataTemp;

    /// <summary>
    /// Hover colors for the Cancel button. The start colors below, captured from key 0, restore it
    /// on exit.
    /// </summary>
    private Color imgTipColor = new Color(0f, 0f, 0f, 0.1f);

    private Color texTipColor = new Color(0f,  0.42f,  0.87f,  1f);

    private Color imgTipStartColor;
    private Color texTipStartColor;
    private int fontSize;

    /// <summary>
    /// Scene object names of the six password dots; their order gives dot index 0 to 5.
    /// </summary>
    private string[] _pwdObjectName = new string[]{ "Dot_1", "Dot_2", "Dot_3", "Dot_4", "Dot_5", "Dot_6"};
    /// <summary>
    /// Entered digits, one string each, oldest first; the list never grows past six.
    /// </summary>
    private List<string> _pwdList = new List<string>();
    /// <summary>
    /// The pay type label, worked out once in InitOther and put back into the hint after every
    /// redraw of the dots.
    /// </summary>
    private string _displayPayType;
    /// <summary>
    /// Dot objects that GameObject.Find located, in name order; FindPasswordImage indexes into this
    /// list.
    /// </summary>
    private List<GameObject> _dotList = new List<GameObject>();

    /// <summary>
    /// If the model does not load, the method returns before base.Initial and nothing is bound.
    /// DataContext is read only after base.Initial has received dat, and isRecovery is always
    /// passed as false.
    /// </summary>
    public override void Initial(RectTransform parent, object dat = null, bool isRecovery = false)
    {
        view = new PassWordView();
        this.Model = UIPool.LoadSync(GlobalConfigs.UIPassWord);
        if (this.Model == null)
        {
            Log.Info(Tag, "model is null");
            return;
        }

        base.Initial(parent, dat, false);
        payDataTemp = this.DataContext as PayData;
        if (null != payDataTemp)
        {
            selectedEntity = payDataTemp.selectedEntity;
        }

        // InitElement must come first, because InitEvent reads key 0's colors from the view and
        // InitOther fills the Text fields found here.
        this.InitElement(Model.transform);

        this.InitEvent();
        this.InitOther();
    }

    void InitElement(Transform root)
    {
        // Each group of lookups is skipped when its root transform is not found.
        Transform pwdInputRoot = ElementGet.GetItemByPath<Transform>(root, "PasswordInputShow", Tag);
        if (null != pwdInputRoot)
        {
            view._pwdTitle = ElementGet.GetItemByPath<Text>(pwdInputRoot, "Title", Tag);
            view._pwdAccount = ElementGet.GetItemByPath<Text>(pwdInputRoot, "Account", Tag);
            view._pwdPayAmount = ElementGet.GetItemByPath<Text>(pwdInputRoot, "Amount", Tag);
            view._pwdHint = ElementGet.GetItemByPath<Text>(pwdInputRoot, "Hint", Tag);
            view._btnCancel = ElementGet.GetItemByPath<ButtonEx>(pwdInputRoot, "BtnCancel", Tag);             
            view._txtCancel = ElementGet.GetItemByPath<Text>(pwdInputRoot, "BtnCancel/Text", Tag);
        }
        
        Transform pwdPanelRoot = ElementGet.GetItemByPath<Transform>(root, "PasswordPanel", Tag);
        if (null != pwdPanelRoot)
        {
            view._btnKey0 = ElementGet.GetItemByPath<ButtonEx>(pwdPanelRoot, "Button_Key_0", Tag);
            view._btnKey1 = ElementGet.GetItemByPath<ButtonEx>(pwdPanelRoot, "Button_Key_1", Tag);
            view._btnKey2 = ElementGet.GetItemByPath<ButtonEx>(pwdPanelRoot, "Button_Key_2", Tag);
            view._btnKey3 = ElementGet.GetItemByPath<ButtonEx>(pwdPanelRoot, "Button_Key_3", Tag);
            view._btnKey4 = ElementGet.GetItemByPath<ButtonEx>(pwdPanelRoot, "Button_Key_4", Tag);
            view._btnKey5 = ElementGet.GetItemByPath<ButtonEx>(pwdPanelRoot, "Button_Key_5", Tag);
            view._btnKey6 = ElementGet.GetItemByPath<ButtonEx>(pwdPanelRoot, "Button_Key_6", Tag);
            view._btnKey7 = ElementGet.GetItemByPath<ButtonEx>(pwdPanelRoot, "Button_Key_7", Tag);
            view._btnKey8 = ElementGet.GetItemByPath<ButtonEx>(pwdPanelRoot, "Button_Key_8", Tag);
            view._btnKey9 = ElementGet.GetItemByPath<ButtonEx>(pwdPanelRoot, "Button_Key_9", Tag);
            view._btnKeyDel = ElementGet.GetItemByPath<ButtonEx>(pwdPanelRoot, "Button_Key_Del", Tag);
            view.ImgKeyDel = ElementGet.GetItemByPath<Image>(pwdPanelRoot, "Button_Key_Del/ImageIcon", Tag);
        }
        // The mask's press animation and scaling are turned off. It starts visible when the shared
        // QueryPayInfo state says the password is locked.
        view.pwdMask = ElementGet.GetItemByPath<ButtonEx>(root, "PasswordMask", Tag);
        if (null != view.pwdMask)
        {
            view.pwdMask.isChangeScale = false;
            view.pwdMask.isUsingAnimation = false;
            view.pwdMaskObj = view.pwdMask.gameObject;
            view.pwdMaskObj.SetActive(QueryPayInfo.GetInstance().isLocked);
        }
    }

    void InitEvent()
    {
        // Captured before any hover changes, so Cancel's exit handler can restore these values.
        imgTipStartColor = view._btnKey0.Image.color;
        texTipStartColor = view._btnKey0.Text.color;
        fontSize = view._btnKey0.Text.fontSize;

        // Each digit key passes its own button, which PushPassword keeps as currentBtn.
        view._btnKey0.PointerClick = (o, e) =>
        {
            PushPassword(o, "0");
        };

        view._btnKey1.PointerClick = (o, e) =>
        {
            PushPassword(o, "1");
        };

        view._btnKey2.PointerClick = (o, e) =>
        {
            PushPassword(o, "2");
        };

        view._btnKey3.PointerClick = (o, e) =>
        {
            PushPassword(o, "3");
        };

        view._btnKey4.PointerClick = (o, e) =>
        {
            PushPassword(o, "4");
        };

        view._btnKey5.PointerClick = (o, e) =>
        {
            PushPassword(o, "5");
        };

        view._btnKey6.PointerClick = (o, e) =>
        {
            PushPassword(o, "6");
        };

        view._btnKey7.PointerClick = (o, e) =>
        {
            PushPassword(o, "7");
        };

        view._btnKey8.PointerClick = (o, e) =>
        {
            PushPassword(o, "8");
        };

        view._btnKey9.PointerClick = (o, e) =>
        {
            PushPassword(o, "9");
        };

        //删除事件 始终删除最后一次记录的码值
        view._btnKeyDel.PointerClick = (o, e) =>
        {
            PopPassword();
        };

        // Entering tints the delete icon blue and scales it to 1.1; exiting restores white and
        // scale one.
        Image delIcon = view._btnKeyDel.transform.Find("ImageIcon").GetComponent<Image>();
        Color enterTextColor = new Color(0f, 0.42f, 0.87f, 1f);

        view._btnKeyDel.PointerEnter = (o, e) =>
        {
            delIcon.color = enterTextColor;
            delIcon.transform.localScale = new Vector3(1.1f, 1.1f, 1f);
        };
        view._btnKeyDel.PointerExit = (o, e) =>
        {
            delIcon.color = new Color(1f, 1f, 1f, 1f);
            delIcon.transform.localScale = Vector3.one;
        };

        view._btnCancel.PointerClick = (o, e) =>
        {
            ExitInputPWD();
        };

        // Hover gives Cancel a faint dark background and blue text at size 22; exit restores the
        // captured colors and size 20.
        view._btnCancel.PointerEnter = (o, e) =>
        {
            o.Image.color = imgTipColor;
            o.Text.color = texTipColor;
            o.Text.fontSize = 22;
        };

        view._btnCancel.PointerExit = (o, e) =>
        {
            o.Image.color = imgTipStartColor;
            o.Text.color = texTipStartColor;
            o.Text.fontSize = 20;
        };
    }

    /// <summary>
    /// FindObjectAndAddBtnListener must run before InitTextString. A stored lock there calls
    /// DealPayResultError, which redraws the dots from _dotList.
    /// </summary>
    void InitOther()
    {
        _displayPayType = TargetPayTypeDisplayName();
        PwdHint(_displayPayType);

        FindObjectAndAddBtnListener();

        InitTextString();
    }

    /// <summary>
    /// 目标支付方式显示名称
    /// </summary>
    /// <returns></returns>
    string TargetPayTypeDisplayName()
    {
        // Example: displayName "Card" with displayTips "（1234）" yields "Card(1234)". Full-width
        // and ASCII parentheses are both stripped, so exactly one pair remains. Empty tips give
        // the bare name, and no selected entity gives null, which PwdHint ignores.
        if (null != selectedEntity)
        {
            if (string.Empty.Equals(selectedEntity.displayTips))
            {
                return selectedEntity.displayName;
            }
               
            string tempTips = selectedEntity.displayTips;
             tempTips = tempTips.Replace("（", string.Empty);
            tempTips = tempTips.Replace("）", string.Empty);
            tempTips = tempTips.Replace("(", string.Empty);
            tempTips = tempTips.Replace(")", string.Empty);

            return (selectedEntity.displayName + "(" + tempTips + ")");
        }
        return null;
    }

    /// <summary>
    /// 查找数字图片并监听
    /// </summary>
    void FindObjectAndAddBtnListener()
    {
        Log.Info(Tag, "FindObjectAndAddBtnListener");

        for (int i = 0; i < _pwdObjectName.Length; i++)
        {
           // GameObject.Find returns only active objects, so an inactive or absent dot is left out
           // of the list.
           GameObject obj = GameObject.Find(_pwdObjectName[i]);
            if (null != obj)
            {               
                _dotList.Add(obj);
            }
        }
    }

    void InitTextString()
    {
        Log.Info(Tag, "InitTextString");
        // Texts come synchronously from the platform side through StoneBridge, looked up by
        // resource key.
        view._pwdTitle.text = StoneBridge.Instance.StartCommandSync("ACTION_RESOURCE_LOADER", "hwvrpay_galvorio_pwd");

        //格式化账户信息，解决目标账号兼容性问题
        string accountStr = FormateAccountTitle();
        view._pwdAccount.text = accountStr;

        if (null != payDataTemp)
        {
            view._pwdPayAmount.text = "¥" + payDataTemp.payMsgEntity.actualPayAmount;
        }

        view._txtCancel.text = StoneBridge.Instance.StartCommandSync("ACTION_RESOURCE_LOADER", "hwpay_cancel");

        // A lock recorded earlier with a message shows that message in red and resets the dots as
        // soon as the page opens.
        if (QueryPayInfo.GetInstance().isLocked && !string.IsNullOrEmpty(QueryPayInfo.GetInstance().lockedTips))
        {
            DealPayResultError(QueryPayInfo.GetInstance().lockedTips);
        }
    }

    /// <summary>
    /// 格式化账户信息
    /// </summary>
    /// <returns></returns>
    string FormateAccountTitle()
    {
        // Masks the account name. For an email, the part before "@" keeps only its last four
        // characters when it is longer than four, and the domain is always shown as "@**.com". So
        // "abcdef@host" gives "**cdef@**.com" and "abcd@host" gives "****@**.com". An empty part
        // before "@" leaves the name unchanged. Other names longer than five characters keep the
        // first three and last two. Shorter names are returned as they are, and missing pay data
        // gives null.
        if (null == payDataTemp)
        {
            return null;
        }

        string AccountTitile = payDataTemp.payMsgEntity.accountName;

        int mobileMiniBit = 5;
        int existMiniUserName = 4;

        if (!string.IsNullOrEmpty(AccountTitile) && AccountTitile.Contains("@"))
        {
            char separt = '@';
            string[] separtToken = AccountTitile.Split(separt);

            if (!string.IsNullOrEmpty(separtToken[0]))
            {
                StringBuilder emailTitle = new StringBuilder();
                char[] charPrefix = separtToken[0].ToCharArray();
                for (int i = 0; i < separtToken[0].Length; i++)
                {
                    if (separtToken[0].Length > existMiniUserName && i >= (separtToken[0].Length - 4))
                    {
                        emailTitle.Append(charPrefix[i]);
                    }
                    else
                    {
                        emailTitle.Append("*");
                    }
                }

                AccountTitile = emailTitle.Append("@**.com").ToString();
            }
        }
        else if (null != AccountTitile && AccountTitile.Length > mobileMiniBit) //非E-mail账户
        {
            string pref = AccountTitile.Substring(0,3);
            string last = AccountTitile.Substring(AccountTitile.Length - 2);
            StringBuilder accountTile = new StringBuilder();
            accountTile.Append(pref);
            // Stars fill length minus five places, so "12345678901" becomes "123******01" and
            // keeps its length.
            for (int i = 0; i < (AccountTitile.Length - mobileMiniBit); i++)
            {
                accountTile.Append("*");
            }
            accountTile.Append(last);

            AccountTitile = accountTile.ToString();
        }

        return AccountTitile;
    }

    /// <summary>
    /// 取消输入密码
    /// </summary>
    void ExitInputPWD()
    {
        // Leaves the page first, then reports the cancel event with the selected pay type and the
        // request id.
        Log.Info(Tag, "ExitInputPWD");
        UIPage.Back();

        ReportEvent("iap_payment_cashier_pwdpay_click_cancel");
    }

    // 销毁界面
    public override void Dispose()
    {
        //当回退上一个界面时 清空密码输入
        while (_pwdList.Count > 0)
        {
            // Pops one digit at a time, so each pop redraws the dots and clears currentBtn.
            // Cancel's exit handler then removes any hover styling before the base disposal.
            PopPassword();
        }
        view._btnCancel.OnPointerExit(null);
        base.Dispose();
    }

    /// <summary>
    /// 输入数字进栈
    /// </summary>
    /// <param name="pwd"></param>
    void PushPassword(ButtonEx btn, string pwd)
    {
        // Remembers the pressed key so a later lock can end its hover, clears the hint, and
        // ignores a null digit. A digit is added only while fewer than six are held. The count is
        // checked again after the redraw, so a press with six digits already held calls StartToPay
        // again, subject to its throttle.
        currentBtn = btn;

        ClearHint();

        if (null == pwd)
        {
            return;
        }

        int size = _pwdList.Count;

        if (size < 6)//密码仅6位
        {
            _pwdList.Add(pwd);
        }

        PasswordImageShowControll(_pwdList);

        size = _pwdList.Count;
        if (size >= 6)
        {
            StartToPay();
        }

    }
    
    /// <summary>
    /// 删除数字出栈 
    /// </summary>
	private ButtonEx currentBtn = null;
    /// <summary>
    /// Clears currentBtn first; an empty list returns without touching the hint. Otherwise the last
    /// digit is removed and the dots redrawn, so three digits become two with dots 0 and 1 filled.
    /// </summary>
    void PopPassword()
    {
        currentBtn = null;
        if (null == _pwdList)
        {
            Log.Info("pwdList == null");
            return;
        }

        int size = _pwdList.Count;
        if (size <= 0)
        {
            return;
        }

        ClearHint();

        int find = (size - 1);
        find = find <= 0 ? 0 : find;
        _pwdList.RemoveAt(find);

        PasswordImageShowControll(_pwdList);
    }

    //限制3s内仅支付请求1次
    ulong lastTimeSec = 0;
    /// <summary>
    /// 开始支付
    /// </summary>
    void StartToPay()
    {
        // When offline, the network page opens and lastTimeSec stays unchanged. lastTimeSec holds
        // milliseconds from TimeStamp and starts at 0, so the first request always passes. A
        // request within 3000 ms of the last one is dropped: last 10000 and now 12500 differ by
        // 2500, so it returns. The time is stored after the call.
        Log.Info(Tag, "StartToPay");

        //检查网络
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Log.Info(Tag, "network is unavailable");
            UIPage.LoadPage<UINetWork>(null);
            return;
        }

        ulong currentTimeSec = TimeStamp();
        if ((currentTimeSec - lastTimeSec) < 3000)//3s minimum interval for payment require
        {
            return;
        }
        CallPayInterace();

        lastTimeSec = currentTimeSec;
    }
    /// <summary>
    ///  调用支付接口
    /// </summary>
    public void CallPayInterace()
    {
        // Shows the loading text in the hint, then checks again that six digits exist. With fewer,
        // it shows an error and sends nothing.
        Log.Info(Tag, TAGMessage.CallPayInterface);

        //显示支付中 加载中loading界面（需求修改 2016.9.12）
        String passwordLoading = StoneBridge.Instance.StartCommandSync("ACTION_RESOURCE_LOADER", "hwpay_loading");
        PwdHint(passwordLoading);

        //读取密码并进行非空判定
        string pwd = GetPwdString();
        if (null == pwd || pwd.Length < 6)
        {
            string error = StoneBridge.Instance.StartCommandSync("ACTION_RESOURCE_LOADER", "hwpay_returnCode900232des");
            PwdHintError(error);

            return;
        }

        //构造发送数据
        PayDataToAndroid payDataToAndroid = new PayDataToAndroid();
        payDataToAndroid.password = pwd;
        if (null != selectedEntity)
        {
            payDataToAndroid.payType = selectedEntity.payType;
            payDataToAndroid.sequenceNo = selectedEntity.sequenceNo;
        }
        string toAndroid = JsonUtility.ToJson(payDataToAndroid);

        // The JSON carries password, payType and sequenceNo. The first argument names
        // OnCallPayInterfaceResult, this class's handler of that name, as the callback.
        StoneBridge.Instance.StartCommandCommon("OnCallPayInterfaceResult", "ACTION_PAY_INTERFACE", toAndroid);
    }

    /// <summary>
    /// 支付接口调用结果回调
    /// </summary>
    /// <param name="message"></param>
    public void OnCallPayInterfaceResult(string message)
    {
        // Reads the outer envelope. A SUCCESS response code passes its inner message on; any other
        // code shows the generic error text. Any exception is only logged.
        try
        {
            InnerUnityEntiny resultEntity = JsonUtility.FromJson<InnerUnityEntiny>(message);
            if (null == resultEntity)
            {
                Log.Info(Tag, "resultEntity is null");
                return;
            }
            Log.Info(Tag, resultEntity.responseCode);
            if (InnerUnityEntiny.SUCCESS.Equals(resultEntity.responseCode))
            {
                Log.Info(Tag, "Call PayInterface Success");
                DealCallPayInterfaceResult(resultEntity.message);
            }
            else
            {
                Log.Info(Tag, "Call PayInterface Failed");
                DealPayResultError(StoneBridge.Instance.StartCommandSync("ACTION_RESOURCE_LOADER", "hwpay_returnCodex411112des"));
            }
        }
        catch (System.Exception e)
        {
            Log.Info(Tag, "JSONException " + e);
        }
    }

    /// <summary>
    /// The inner message is read as an EventCode. When eventFlag is true, the page moves on to the
    /// result query. The lock code shows the lock text. Any other code builds a key such as
    /// "hwpay_returnCode" + "123" + "des", and falls back to the default text when the lookup gives
    /// "-1" or empty.
    /// </summary>
    void DealCallPayInterfaceResult(string message)
    {
        Log.Info(Tag, "DealPayResult");

        string codePasswordLocked = "900231";
        string codeDefaultError = "hwpay_returnCodex411112des";

        EventCode resultEntity = JsonUtility.FromJson<EventCode>(message);
        
        Log.Info(Tag, "returnCode:" + resultEntity.returnCode);
        if (resultEntity.eventFlag)
        {
            Log.Info(Tag, "PayImpl onActiveEvent start queryPayResult", false);
            //调用查询订单接口
            StartQueryPayResult();
        }
        else if (codePasswordLocked.Equals(resultEntity.returnCode))  //返回码 900231
        {
            Log.Info(Tag, "Password locked", false);

            //" 该密码已被锁定 请稍后重试！"
            string pwdlocked = StoneBridge.Instance.StartCommandSync("ACTION_RESOURCE_LOADER", "hwpay_returnCode900231des");

            DealPayResultError(pwdlocked);
            // Runs only while the mask is hidden. It ends the last key's hover, shows the mask,
            // and stores the lock and its text in QueryPayInfo, which InitElement and
            // InitTextString read on the next opening.
            if (!view.pwdMaskObj.activeSelf)
            {
                if (null != currentBtn)
                {
                    currentBtn.OnPointerExit(null);
                }
                view.pwdMaskObj.SetActive(true);
                QueryPayInfo.GetInstance().isLocked = true;
                QueryPayInfo.GetInstance().lockedTips = pwdlocked;
            }
        }
        else //返回错误的反馈 根据错误码显示
        {
            String tipConfigKey = "hwpay_returnCode" + resultEntity.returnCode + "des";
            string errorString = StoneBridge.Instance.StartCommandSync("ACTION_RESOURCE_LOADER", tipConfigKey);
            if (errorString.Equals("-1") || string.IsNullOrEmpty(errorString))
            {
                errorString = StoneBridge.Instance.StartCommandSync("ACTION_RESOURCE_LOADER", codeDefaultError);
            }

            DealPayResultError(errorString);
        }
    }

    /// <summary>
    /// Clears the digits directly, without PasswordImageShowControll, so the red hint is not
    /// replaced by the pay type label. All six dots become rings and the text is reported as an
    /// error.
    /// </summary>
    void DealPayResultError(string tips)
    {
        _pwdList.Clear();
        PwdHintError(tips);
        for (int i = 0; i < 6; i++)
        {
            Image image = FindPasswordImage(i);
            ChangePasswordImageAsCircleRing(image);
        }

        ReportBiData.GetInstance().ExcuteReportErrors("iap_payment_cashier_pwdpay", tips);
    }

    /// <summary>
    /// 获取输入的密码 如果未输入到6位则为非法密码
    /// </summary>
    /// <returns></returns>
    public string GetPwdString()
    {
        // Joins the digits in entry order; an empty list gives an empty string, not null.
        StringBuilder pwd = new StringBuilder();
        foreach (string item in _pwdList)
        {
            pwd.Append(item);
        }
        return pwd.ToString();
    }


    /// <summary>
    /// 时间戳
    /// </summary>
    /// <returns></returns>
    ulong TimeStamp()
    {
        // Milliseconds elapsed since the Unix epoch, measured in UTC and converted to ulong.
        return Convert.ToUInt64((DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0)).TotalMilliseconds);
    }

    /// <summary>
    /// 根据当前栈中信息改变密码显示图片
    /// </summary>
    /// <param name="pwdList"></param>
    void PasswordImageShowControll(List<string> pwdList)
    {
        // Fills the first Count dots, capped at six, and rings the rest: two digits fill dots 0
        // and 1 and ring dots 2 to 5. It ends by putting the pay type label back into the hint.
        if (null == pwdList)
        {
            return;
        }

        int validSize = pwdList.Count;
        validSize = validSize > 6 ? 6 : validSize;

        for (int i = 0; i < 6; i++)
        {
            if (i < validSize)
            {
                Image image = FindPasswordImage(i);
                ChangePasswordImageAsBlackDot(image);
            }
            else
            {
                Image image = FindPasswordImage(i);
                ChangePasswordImageAsCircleRing(image);
            }

        }

        PwdHint(_displayPayType);
    }

    /// <summary>
    /// 设置为黑点
    /// </summary>
    /// <param name="image"></param>
    void ChangePasswordImageAsBlackDot(Image image)
    {
        // The filled sprite is looked up once and cached in passwordImageSpriteDot; a null image
        // is skipped.
        if (null == image)
        {
            return;
        }

        if (null == passwordImageSpriteDot)
        {
            passwordImageSpriteDot = AssetBundleMgr.FindSprite("atlas.unity3d", "operationUI", "pwd_true");
        }
        image.sprite = passwordImageSpriteDot;

    }

    /// <summary>
    /// 设置为圆环
    /// </summary>
    /// <param name="image"></param>
    void ChangePasswordImageAsCircleRing(Image image)
    {
        // The ring sprite is looked up once and cached in passwordImageSpriteRing; a null image is
        // skipped.
        if (null == image)
        {
            return;
        }

        if (null == passwordImageSpriteRing)
        {
            passwordImageSpriteRing = AssetBundleMgr.FindSprite("atlas.unity3d", "operationUI", "pwd_false");
        }
        image.sprite = passwordImageSpriteRing;
    }

    /// <summary>
    /// An index outside 0 to 5 gives null, which both sprite setters ignore.
    /// </summary>
    Image FindPasswordImage(int imgNameIndex)
    {
        if (imgNameIndex < 0 || imgNameIndex >= 6)
        {
            return null;
        }

        Image image = _dotList[imgNameIndex].GetComponent<Image>();
        return image;
    }

    /// <summary>
    /// Sprite caches, filled on first use by the two setters above.
    /// </summary>
    Sprite passwordImageSpriteDot;
    Sprite passwordImageSpriteRing;

    /// <summary>
    /// A null or empty message leaves the current hint as it is.
    /// </summary>
    public void PwdHint(string hintMessage)
    {
        if ((null != view._pwdHint) && (null != hintMessage) && (!hintMessage.Equals(string.Empty)))
        {
            view._pwdHint.text = hintMessage;
        }

    }

    /// <summary>
    /// Uses the same guard, but wraps the text in a rich-text color tag so it shows in red.
    /// </summary>
    public void PwdHintError(string hintMessage)
    {
        if ((null != view._pwdHint) && (null != hintMessage) && (!hintMessage.Equals(string.Empty)))
        {
            string colorHintMsg = "<color=#FB0000FF>" + hintMessage + "</color>";
            view._pwdHint.text = colorHintMsg;
        }
    }

    /// <summary>
    /// Unlike PwdHint, this always blanks the hint.
    /// </summary>
    public void ClearHint()
    {
        if (null != view._pwdHint)
        {
            view._pwdHint.text = string.Empty;
        }
    }

    /// <summary>
    /// 查询交易结果
    /// </summary>
    void StartQueryPayResult()
    {
        // Sends no payload; the reply is handed to OnQueryPayResult by name.
        Log.Info(Tag, TAGMessage.StartQueryPayResult);
        StoneBridge.Instance.StartCommandCommon("OnQueryPayResult", "ACTION_PAY_RESULT_QUERY");
    }

    /// <summary>
    /// 收到查询结果回调
    /// </summary>
    /// <param name="message"></param>
    public void OnQueryPayResult(string message)
    {
        // A successful query with eventFlag set opens the success page with the same PayData. A
        // failed event looks up text by its return code, using returnDesc when the lookup gives
        // empty or "-1", then reports the text and shows it in a message dialog. A non-success
        // envelope and any exception are only logged.
        Log.Info(Tag, "OnQueryPayResult");
        try
        {
            InnerUnityEntiny resultEntity = JsonUtility.FromJson<InnerUnityEntiny>(message);
            if (InnerUnityEntiny.SUCCESS.Equals(resultEntity.responseCode))
            {
                Log.Info(Tag, "QueryPayResult Success");

                EventCode trueResult = JsonUtility.FromJson<EventCode>(resultEntity.message);
                if (null != trueResult)
                {
                    if (trueResult.eventFlag)
                    {
                        Log.Info(Tag, "PayResultImpl onActiveEvent success", false);
                        UIPage.LoadPage<UIPaySuccess>(payDataTemp);
                    }
                    else
                    {
                        Log.Info(Tag, "PayResultImpl onActiveEvent else", false);

                        string tipConfigKey = "hwpay_returnCode" + trueResult.returnCode + "des";
                        string tempString = StoneBridge.Instance.StartCommandSync("ACTION_RESOURCE_LOADER", tipConfigKey);
                        if (tempString ==string.Empty || tempString.Equals("-1"))
                        {
                            tempString = trueResult.returnDesc;
                        }
                        
                        //将查询支付结果中的原始信息记录到 bi报表中
                        ReportBiData.GetInstance().ExcuteReportErrors("iap_payment_cashier_pwdpay", tempString);

                        UIMessageDialog content = UIPage.LoadPage<UIMessageDialog>(null);

                        content.SetContent(tempString, Constant.CodeCommonError);
                    }
                }
        }
            else
            {
                Log.Info(Tag, "QueryPayResult Failed");
            }
        }
        catch (System.Exception e)
        {
            Log.Info(Tag, "JSONException " + e);
        }

    }
    /// <summary>
    /// 上报埋点
    /// </summary>
    void ReportEvent(string eventId)
    {
        // Reports under the pwdpay page, with the selected pay type and the request id from the
        // pay data.
        ReportBiData.GetInstance().ExcuteReport("iap_payment_cashier_pwdpay", eventId, selectedEntity.payType, payDataTemp.payMsgEntity.requestId);
    }
}
