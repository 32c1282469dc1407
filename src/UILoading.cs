/*
 * Loading page that loads its prefab, finds a tip text and an image, and spins the image on every
 * frame. The tip comes from a resource string fetched synchronously through StoneBridge, and the
 * prefab's own text stays if that string is empty.
 */
using UnityEngine;
using LightCore;
using UnityEngine.UI;
using VRPayScripts.Pay;

public class LoadingView
{
	public Text _loadingTips;
    public Image image;

}

public class UILoading : UIPage
{

    private const string Tag = "UILoading";

    private LoadingView view;
    private string _textContent;
    Vector3 angle;

    public override void Initial(RectTransform parent, object dat = null, bool isRecovery = false)
    {
        view = new LoadingView();
        this.Model = UIPool.LoadSync(GlobalConfigs.UILoading);

        if (this.Model == null)
        {
            Log.Info(Tag, "model is null");
            // Base initialization and element lookup are skipped here, so view fields stay null
            // and Update's image check keeps it from doing anything.
            return;
        }
        base.Initial(parent, dat);
        InitElement(this.Model.transform);
    }

    public override void Update()
    {
        base.Update();
        if (view.image != null)
        {
            angle = view.image.transform.localEulerAngles;
            // Adds 3 degrees per frame, so the speed follows the frame rate: at 60 fps that is 180
            // degrees per second.
            angle.z += 3;
            view.image.transform.localEulerAngles = angle;
        }

    }
    private void InitElement(Transform tfm)
    {
        _textContent = StoneBridge.Instance.StartCommandSync("ACTION_RESOURCE_LOADER", "hwpay_channel_title_overseas");
        view._loadingTips = tfm.GetItemByPath<Text>("Text", Tag);
        view.image = tfm.GetItemByPath<Image>("Image", Tag);
        if (view._loadingTips != null && 
            !string.IsNullOrEmpty(_textContent))
            view._loadingTips.text = _textContent;
    }
}
