/*
 * A Selectable button that, on hover, tints its own Image and first child Text, enlarges the font
 * by about 10% and optionally scales the whole button to 1.1, then restores all of it on exit.
 * Clicks and submit events pass dataContex to PointerClick; hover changes raise PointerEnter and
 * PointerExit, and AudioMgr plays sounds for hover and click. Setting isForbide makes every
 * handler return at once.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;

namespace LightCore {
    [AddComponentMenu("UI/ButtonEx")]
    public class ButtonEx : Selectable, IPointerClickHandler, ISubmitHandler {
        public object dataContex;

        public Action<ButtonEx, object> PointerClick;
        public Action<ButtonEx, object> PointerEnter;
        public Action<ButtonEx, object> PointerExit;

        RectTransform _rectTransform;

        public Color originImageColor;

        public Color originChildColor;

        Image myImage;

        /// <summary>
        /// 含有子文本
        /// </summary>
        Text text;

        /// <summary>
        /// Default hover tint is black at 10% alpha.
        /// </summary>
        public Color enterImgColor = new Color(0, 0, 0, 0.1f);

        public Color enterChildColor = new Color(0, 0.42f, 0.87f, 1f);
        public bool isForbide = false;
        /// <summary>
        /// 是否使用动画效果
        /// </summary>
        [NonSerialized]
        public bool isUsingAnimation = true;

        int originFontSize;

        int maxFontSize;

        /// <summary>
        /// 是否自动变大
        /// </summary>
        [NonSerialized]
        public bool isChangeScale = false;

        #region 属性
        /// <summary>
        /// 返回背景图片
        /// </summary>
        public Image Image {
            get {
                // The first access records the current colour as originImageColor, replacing any
                // value set in the Inspector; an Image is expected on the same object.
                if (myImage == null) {
                    myImage = transform.GetComponent<Image>();
                    originImageColor = myImage.color;
                }
                return myImage;
            }
        }

        /// <summary>
        /// 返回子文本
        /// </summary>
        public Text Text {
            get {
                if (text == null) {
                    if (RectTransform.childCount > 0) {
                        // Only child 0 is checked; if it has no Text, the lookup repeats on every
                        // access.
                        text = RectTransform.GetChild(0).GetComponent<Text>();
                        if (text != null) {
                            originChildColor = text.color;
                            originFontSize = text.fontSize;
                            // Example: size 20 gives 22, size 14 gives 15.4, rounded to 15.
                            maxFontSize = Convert.ToInt32(text.fontSize * 1.1f);
                        }
                    } else
                        return null;
                }

                return text;
            }
        }

        public RectTransform RectTransform {
            get {
                if (_rectTransform == null)
                    _rectTransform = transform as RectTransform;
                return _rectTransform;
            }
        }

        #endregion

        #region 外部接口
        /// <summary>
        /// Submit calls the click handler but plays no sound.
        /// </summary>
        public virtual void OnSubmit(BaseEventData eventData) {
            if (isForbide)
                return;

            if (PointerClick != null) {
                PointerClick(this, dataContex);
            }
        }

        public virtual void OnPointerClick(PointerEventData eventData) {
            if (isForbide)
                return;

            if (PointerClick != null) {
                PointerClick(this, dataContex);
                // The click sound plays only when a click handler is attached, after it runs.
                AudioMgr.Inst.PlayAudio(Audios.Sound_Button1);
            }
        }
        #endregion

        #region 鼠标
        public override void OnPointerEnter(PointerEventData eventData) {
            if (isForbide) {
                return;
            }

            base.OnPointerEnter(eventData);
            if (isUsingAnimation) {
                // The getter runs before the assignment, so on first hover the original colours
                // and size are recorded before being changed.
                Image.color = enterImgColor;
                if (Text != null) {
                    Text.color = enterChildColor;
                    Text.fontSize = maxFontSize;
                }
            }

            if (isChangeScale) {
                RectTransform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
            }

            if (PointerEnter != null) {
                PointerEnter(this, dataContex);
            }

            // The hover sound plays whether or not PointerEnter is set; exit has no sound.
            AudioMgr.Inst.PlayAudio(Audios.Sound_Button);
        }

        public override void OnPointerExit(PointerEventData eventData) {
            if (isForbide) {
                return;
            }

            base.OnPointerExit(eventData);
            if (isUsingAnimation) {
                Image.color = originImageColor;
                if (Text != null) {
                    Text.color = originChildColor;
                    Text.fontSize = originFontSize;
                }
            }

            if (isChangeScale) {
                // Restores scale to one rather than to any earlier scale.
                RectTransform.localScale = Vector3.one;
            }

            if (PointerExit != null) {
                PointerExit(this, dataContex);
            }
        }
        #endregion
    }
}
