/*
 * Base for interface elements: holds the parent, the GameObject, a type and a data object, and
 * offers empty virtual hooks for updating, commands, font, language, layout, saving and restoring
 * that subclasses override as needed. Dispose hands the GameObject with its type to
 * UIPool.Recycle.
 */
using UnityEngine;

namespace LightCore {
    public class UIBase {
        /// <summary>
        /// Shared by every instance; when left null, UIPopWindow.SetFont changes nothing.
        /// </summary>
        public static Font font = null;
        /// <summary>
        /// UI的父节点
        /// </summary>
        public RectTransform Parent { get; set; }

        /// <summary>
        /// UI的Gameobject对象
        /// </summary>
        public GameObject Model { get; protected set; }

        /// <summary>
        /// UI的类型
        /// </summary>
        protected UIBaseType BaseType { get; set; }

        public object DataContext;

        /// <summary>
        /// UI的Update
        /// </summary>
        public virtual void Update() {
        }

        /// <summary>
        /// UI的命令，用于内部事件响应
        /// </summary>
        /// <param name="cmd">命令</param>
        /// <param name="dat">命令数据</param>
        public virtual void Cmd(int cmd, object dat) {

        }

        public virtual void SetFont() { }

        /// <summary>
        /// 设置UI语言
        /// </summary>
        public virtual void SetLanguage() {
        }

        /// <summary>
        /// 对UI进行分辨率适配
        /// </summary>
        public virtual void Resize() {
        }

        /// <summary>
        /// 保存UI的静态数据
        /// </summary>
        public virtual void Save() {
        }

        /// <summary>
        /// 恢复UI的静态数据
        /// </summary>
        public virtual void Recovery() {
        }

        /// <summary>
        /// 允许UI回送数据结构
        /// </summary>
        /// <returns></returns>
        public virtual object CollectionData() {
            // Returns null unless a subclass overrides it.
            return null;
        }

        /// <summary>
        /// 销毁UI
        /// </summary>
        public virtual void Dispose() {
            // Does nothing when Model was never assigned, and Model is not cleared afterwards.
            if (Model != null) {
                UIPool.Recycle(Model, BaseType);
            }
        }
    }
}
