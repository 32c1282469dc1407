/*
 * Message dialog with a title, a content text and one confirm button, whose height is sized to fit
 * the text. SetContent stores the message and error code and sizes the dialog at once, and Update
 * then reapplies the text and size on every frame while content is set. The title and button
 * labels come from resource strings through StoneBridge. The confirm click quits with the stored
 * error code, and Dispose clears the message so a reused page starts empty.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using VRPayScripts.Common;
using VRPayScripts.Pay;
/// <summary>
/// dialog showing tips 
/// </summary>
public class MessageDialogView
{
    public Text _Title;
    public Text _textPrompt;
    public LightCore.ButtonEx buttonGO;
    public Text btnText;
}
public class UIMessageDialog : LightCore.UIPage
{
    readonly string Tag = "UIMessageDialog";
    private MessageDialogView view;
    private string _messageContent = string.Empty;
    /// <summary>
    /// Dialog height is the text's preferred height plus this value; for example, text of 100 units
    /// gives a 254-unit dialog at the fixed width of 400.
    /// </summary>
    private static readonly int extralHeight = 154;//the height showing the confirm button and the space between button and text
    private bool hasContent = false;
    private string _errorCode;
    private static bool needChangeHeight = false;
    private const string no_breaking_space = "\u00A0";
    public override void Initial(RectTransform parent, object dat = null, bool isRecovery = false)
    {
        view = new MessageDialogView();
        this.Model = LightCore.UIPool.LoadSync(GlobalConfigs.UIMessageDialog);

        // Base initialization runs before the null check here, so it happens even when no model
        // was loaded.
        base.Initial(parent, dat, isRecovery);
        if (this.Model == null)
        {
            return;
        }
        InitElement(this.Model.transform);
        InitEvent();
        hasContent = false;
    }

    private void InitElement(Transform tfm)
    {
        view._textPrompt = tfm.GetItemByPath<Text>("TextContent", Tag);
        view._Title = tfm.GetItemByPath<Text>("TextTitle", Tag);
        view.buttonGO = tfm.GetItemByPath<LightCore.ButtonEx>("Button", Tag);
        // Requires the Button child to exist, because buttonGO is dereferenced without a check.
        view.btnText = view.buttonGO.Text;
    }
    /// <summary>
    /// resize the dialog to fit the content
    /// </summary>
    public override void Update()
    {
        // Repeats the work SetContent does on every frame while content is set, so the text and
        // the size stay in step.
        if (hasContent && view._textPrompt != null)
        {
            view._textPrompt.text = _messageContent;
            float height = view._textPrompt.preferredHeight + extralHeight;
            (this.Model.transform as RectTransform).sizeDelta = new Vector2(400, height);
        }
    }
    /// <summary>
    /// set title and confirm button
    /// </summary>
    private void InitEvent()
    {
        string _textTitle = StoneBridge.Instance.StartCommandSync("ACTION_RESOURCE_LOADER", "hwpay_note");
        if (view._Title != null && !string.IsNullOrEmpty(_textTitle))
        {
            view._Title.text = _textTitle;
        }

        String confirmBtnText = StoneBridge.Instance.StartCommandSync("ACTION_RESOURCE_LOADER", "hwpay_confirm");
        if (view.buttonGO != null && !string.IsNullOrEmpty(confirmBtnText))
        {
            view.btnText.text = confirmBtnText;
            // The click handler is attached only when the button exists and the confirm label
            // resource is non-empty; otherwise clicking does nothing.
            view.buttonGO.PointerClick = (btn, arg) => {
                PayBackButton();
            };
        }
    }
    /// <summary>
    /// show message content
    /// </summary>
    public void SetContent(string content, string errorCode)
    {
        content = LanguageJudge.DeleteSpaceOfChinese(content);
        _messageContent = content;
        hasContent = true;
        this._errorCode = errorCode;
        // Requires Initial to have found TextContent, because _textPrompt and Model are used
        // without null checks.
        view._textPrompt.text = _messageContent;
        float height = view._textPrompt.preferredHeight + extralHeight;
        (this.Model.transform as RectTransform).sizeDelta = new Vector2(400, height);
    }

    public void PayBackButton()
    {
        // Passes whatever SetContent last stored, or null if SetContent was never called.
        StoneBridge.Instance.Quit(_errorCode);
    }

    public override void Dispose()
    {
        base.Dispose();

        _messageContent = string.Empty;
        // Initial also resets hasContent, so Update stays idle until SetContent is called again.
        hasContent = false;
    }
}
