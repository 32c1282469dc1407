/*
 * A full-screen page. One page shows at a time: LoadPage saves the current page, records its type
 * and DataContext as a PageInfo, disposes it and opens the new one; Back disposes the current page
 * and opens the recorded one again with its DataContext, marked as a recovery. A page opens its
 * pop-up windows once and shows them again afterwards, and disposes them with itself.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LightCore {
    public class UIPage : UIBase {
        private static RectTransform pageRoot;
        private static List<PageInfo> history = new List<PageInfo>();

        private Dictionary<Type, UIPopWindow> popWindows = new Dictionary<Type, UIPopWindow>();

        public static UIPage CurrentPage { get; private set; }

        /// <summary>
        /// 初始化页面容器，清空页面记录
        /// </summary>
        public static void Init(RectTransform uiroot) {
            pageRoot = uiroot;
            history.Clear();
            CurrentPage = null;
        }

        public static T LoadPage<T>(object dat = null) where T : UIPage, new() {
            if (CurrentPage != null) {
                CurrentPage.Save();
                history.Add(new PageInfo { Pagetype = CurrentPage.GetType(), DataContext = CurrentPage.DataContext });
                CurrentPage.Dispose();
            }

            T page = new T();
            CurrentPage = page;
            page.Initial(pageRoot, dat);
            return page;
        }

        public static void Back() {
            if (history.Count == 0) {
                return;
            }

            PageInfo info = history[history.Count - 1];
            history.RemoveAt(history.Count - 1);
            if (CurrentPage != null) {
                CurrentPage.Dispose();
            }

            CurrentPage = (UIPage)Activator.CreateInstance(info.Pagetype);
            CurrentPage.Initial(pageRoot, info.DataContext, true);
        }

        public virtual void Initial(RectTransform parent, object dat = null, bool isRecovery = false) {
            BaseType = UIBaseType.Page;
            Parent = parent;
            DataContext = dat;

            if (Model != null) {
                Model.transform.SetParent(parent);
                Model.transform.localPosition = Vector3.zero;
                Model.transform.localScale = Vector3.one;
                Model.transform.localEulerAngles = Vector3.zero;
                Model.SetActive(true);
            }

            if (isRecovery) {
                Recovery();
            }
        }

        public T ShowPopWindow<T>() where T : UIPopWindow, new() {
            UIPopWindow popWindow;
            if (popWindows.TryGetValue(typeof(T), out popWindow)) {
                popWindow.Show();
            } else {
                popWindow = new T();
                popWindows[typeof(T)] = popWindow;
                popWindow.Initial(this);
            }

            return (T)popWindow;
        }

        public override void Dispose() {
            foreach (var popWindow in popWindows.Values) {
                popWindow.Dispose();
            }

            popWindows.Clear();
            base.Dispose();
        }
    }
}
