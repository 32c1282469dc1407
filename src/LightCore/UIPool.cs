/*
 * Hands out page and window models by prefab path. A disposed model is hidden under the
 * WindowBuffer container and handed out again for the same path; otherwise a new instance is made
 * from the prefab in Resources (RunType.ResourceLoad) or in the uiprefab bundle
 * (RunType.AssetBundleLoad).
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace LightCore {
    public class UIPool {
        private static RunType runType;
        private static Transform windowBuffer;
        private static Dictionary<string, Stack<GameObject>> pool = new Dictionary<string, Stack<GameObject>>();
        private static Dictionary<GameObject, string> modelPaths = new Dictionary<GameObject, string>();

        public static void Init(RectTransform uiroot, RunType type) {
            runType = type;
            windowBuffer = uiroot.Find("WindowBuffer");
            pool.Clear();
            modelPaths.Clear();
        }

        public static GameObject LoadSync(string path) {
            Stack<GameObject> models;
            if (pool.TryGetValue(path, out models) && models.Count > 0) {
                return models.Pop();
            }

            GameObject prefab = runType == RunType.ResourceLoad
                ? Resources.Load<GameObject>(path)
                : AssetBundleMgr.FindObject<GameObject>(GlobalConfigs.UIPrefab, Path.GetFileName(path));
            if (prefab == null) {
                return null;
            }

            GameObject model = Object.Instantiate(prefab);
            modelPaths[model] = path;
            return model;
        }

        public static void Recycle(GameObject model, UIBaseType type) {
            string path;
            if (!modelPaths.TryGetValue(model, out path)) {
                return;
            }

            Stack<GameObject> models;
            if (!pool.TryGetValue(path, out models)) {
                models = new Stack<GameObject>();
                pool[path] = models;
            }

            if (!models.Contains(model)) {
                model.transform.SetParent(windowBuffer);
                model.SetActive(false);
                models.Push(model);
            }
        }
    }
}
