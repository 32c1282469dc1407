/*
 * PageInfo carries a page type and its data plus an optional pop-up type and data. UIPopWindow
 * keeps visible windows under a shared UIPopWindow container and hidden ones under a WindowBuffer
 * container, both looked up once by the static Init, which must run before Initial, Show or Hide
 * since those reparent into them. Initial binds data and the owning page and applies the shared
 * font.
 */
using UnityEngine;

namespace LightCore {
    /// <summary>
    /// UI界面的信息
    /// </summary>
    public class PageInfo {
        /// <summary>
        /// 页面类型
        /// </summary>
        public System.Type Pagetype;

        /// <summary>
        /// 需要页面传入的数据
        /// </summary>
        public object DataContext;

        /// <summary>
        /// 要弹出的窗口的类型
        /// </summary>
        public System.Type PopType;

        /// <summary>
        /// 要弹出窗口传入的数据
        /// </summary>
        public object PopData;
    }

    /// <summary>
    /// UI弹出窗口的基类
    /// </summary>
    public class UIPopWindow : UIBase {
        private static RectTransform popWindowRoot;
        private static RectTransform windowBuffer;
        protected UIPage mainPage;

        /// <summary>
        /// 初始化弹出窗口容器
        /// </summary>
        /// <param name="uiroot">UI根节点</param>
        public static void Init(RectTransform uiroot) {
            // Transform.Find returns null for a missing child, so the GetComponent call then
            // throws; both children must exist under uiroot.
            windowBuffer = uiroot.Find("WindowBuffer").GetComponent<RectTransform>();
            popWindowRoot = uiroot.Find("UIPopWindow").GetComponent<RectTransform>();
        }

        /// <summary>
        /// 初始化UI弹出窗口
        /// </summary>
        /// <param name="uipage"></param>
        /// <param name="dat"></param>
        public virtual void Initial(UIPage uipage, object dat = null) {
            DataContext = dat;

            if (Model != null) {
                // Resetting position, scale and rotation after reparenting keeps a recycled object
                // from bringing its earlier placement.
                Model.transform.SetParent(popWindowRoot);
                Model.transform.localPosition = Vector3.zero;
                Model.transform.localScale = Vector3.one;
                Model.transform.localEulerAngles = Vector3.zero;
                Model.SetActive(true);
                SetFont();
            }

            mainPage = uipage;
        }

        public override void SetFont() {
            if (UIBase.font != null && Model != null) {
                // Runs after the Model is activated, and only Text components in active children
                // are returned by default.
                var texts = Model.GetComponentsInChildren<UnityEngine.UI.Text>();
                if (texts != null) {
                    for (int i = 0; i < texts.Length; i++) {
                        texts[i].font = UIBase.font;
                    }
                }
            }
        }

        /// <summary>
        /// 显示窗口
        /// </summary>
        /// <param name="obj"></param>
        public virtual void Show(object obj = null) {
            if (Model != null) {
                // Unlike Initial, Show leaves position, scale and rotation unchanged.
                Model.transform.SetParent(popWindowRoot);
                Model.SetActive(true);
            }
        }

        /// <summary>
        /// 隐藏窗口
        /// </summary>
        public virtual void Hide() {
            if (Model != null) {
                Model.transform.SetParent(windowBuffer);
                Model.SetActive(false);
            }
        }
    }
}
