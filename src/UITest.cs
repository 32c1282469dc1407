/*
 * Shows a test page with one button for each payment page, and clicking a button opens that page.
 * Initial creates the view holder and loads the page prefab into Model. It then runs the base page
 * setup, looks up each button by its child name under the prefab, and attaches the click handlers.
 * InitElement reads Model.transform, so the prefab must be loaded before it runs.
 */
using UnityEngine;
using UnityEngine.UI;
using LightCore;
using VRPayScripts.Common;

[SerializeField]
public class BankCardData {
    public PayTypeEntity[] entities;
}

public class TestView {
    public ButtonEx root;
    public ButtonEx noNetWork;
    public ButtonEx loading;
    public ButtonEx MessageDialog;
    public ButtonEx paySuccess;
    public ButtonEx paying;
    public ButtonEx password;
}
public class UITest : UIPage {
    private TestView view;

    /// <summary>
    /// The prefab is loaded and base.Initial runs before any button lookup.
    /// </summary>
    public override void Initial(RectTransform parent, object dat = null, bool isRecovery = false) {
        view = new TestView();
        Model = UIPool.LoadSync(GlobalConfigs.UITest);
        base.Initial(parent, dat, isRecovery);
        InitElement(Model.transform);
        InitEvent();
    }
    private void InitElement(Transform tfm)
    {
        // Transform.Find returns null for a child name it does not find, so a renamed prefab child
        // makes GetComponent throw a NullReferenceException here.
        view.root = tfm.Find("Root").GetComponent<ButtonEx>();
        view.noNetWork = tfm.Find("NoNetwork").GetComponent<ButtonEx>();
        view.loading = tfm.Find("Loading").GetComponent<ButtonEx>();
        view.MessageDialog = tfm.Find("MessageDialog").GetComponent<ButtonEx>();
        view.paySuccess = tfm.Find("PaySuccess").GetComponent<ButtonEx>();
        view.paying = tfm.Find("Paying").GetComponent<ButtonEx>();
        view.password = tfm.Find("Password").GetComponent<ButtonEx>();

    }
    private void InitEvent()
    {
        // Each handler ignores its sender and event arguments and opens its page with null as the
        // page data.
        view.root.PointerClick = (o,e) => {
            LoadPage<UIRoot>(null);
        };
        view.noNetWork.PointerClick = (o, e) => {
            LoadPage<UINetWork>(null);
        };
        view.loading.PointerClick = (o, e) => {
            LoadPage<UILoading>(null);
        };
        view.MessageDialog.PointerClick = (o, e) => {
            LoadPage<UIMessageDialog>(null);
        };
        view.paySuccess.PointerClick = (o, e) => {
            LoadPage<UIPaySuccess>(null);
        };
        view.paying.PointerClick = (o, e) => {
            LoadPage<UIPaying>(null);
        };
        view.password.PointerClick = (o, e) => {
            LoadPage<UIPassWord>(null);
        };
    }
}
