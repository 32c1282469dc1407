/*
 * Tracks one countdown driven by repeated Update calls: an optional delay runs down first, then
 * elapsed time accumulates up to duration, feeding an optional per-frame update callback and
 * firing the completion callback with the stored data. Each step measures time since the previous
 * Update on the game clock or, when ignoreTimescale is set, the real clock. Looping missions
 * restart the delay and the count after each completion; others mark themselves completed so
 * TimerMgr drops them.
 */
using System;
using UnityEngine;

namespace LightCore {
    /// <summary>
    /// 一个计时任务
    /// </summary>
    public class TimerMission {
        public int id;

        private object dataContex;
        private Action<object> callback;
        private Action<float> update;

        public float duration;
        public bool isLoop;
        public bool isCompleted;
        public bool ignoreTimescale;
        public bool isPaused;

        private float delayTime;
        private float currentTime;
        private float tempDelayTime;
        private float lastUpdateTime;

        /// <summary>
        /// Leaves id at -1 and no update callback; taking the clock reading here means the first
        /// Update counts time from construction.
        /// </summary>
        public TimerMission(float _duration, Action<object> _callback, object _dataContex = null) {
            duration = _duration;
            callback = _callback;
            dataContex = _dataContex;

            delayTime = 0;
            tempDelayTime = 0;
            ignoreTimescale = false;
            id = -1;
            isLoop = false;
            update = null;
            isCompleted = false;
            currentTime = 0f;
            isPaused = false;

            lastUpdateTime = GetWorldTime();
        }

        /// <summary>
        /// Delegates to the full constructor with no delay, scaled time and no loop.
        /// </summary>
        public TimerMission(float _duration, Action<object> _callback, object _dataContex, int _id = -1) : this(_duration, _callback, _dataContex, 0, false, false, _id, null) {

        }

        public TimerMission(float _duration, Action<object> _callback, object _dataContex, Action<float> _update, int _id = -1) {
            duration = _duration;
            callback = _callback;
            dataContex = _dataContex;

            delayTime = 0;
            tempDelayTime = 0;
            ignoreTimescale = false;
            id = _id;
            isLoop = false;
            update = _update;
            isCompleted = false;
            currentTime = 0f;
            isPaused = false;

            lastUpdateTime = GetWorldTime();
        }

        public TimerMission(
            float _duration,
            Action<object> _callback,
            object _dataContex,
            float _delayTime = 0f,
            bool _ignoreTimeScale = false,
            bool _isLoop = false,
            int _id = -1,
            Action<float> _update = null) {

            duration = _duration;
            callback = _callback;
            dataContex = _dataContex;

            delayTime = _delayTime;
            // tempDelayTime is the running copy of the delay, so looping can restore delayTime
            // after each cycle.
            tempDelayTime = delayTime;
            ignoreTimescale = _ignoreTimeScale;
            id = _id;
            isLoop = _isLoop;
            update = _update;
            isCompleted = false;
            currentTime = 0f;
            isPaused = false;

            // Read after ignoreTimescale is set, so this stamp comes from the same clock later
            // deltas use.
            lastUpdateTime = GetWorldTime();
        }

        /// <summary>
        /// 更新函数
        /// </summary>
        public void Update() {
            // 若任务被停止，直接返回
            if (isPaused) {
                // Moving the stamp forward while paused means the paused span is never counted
                // once resumed.
                lastUpdateTime = GetWorldTime();
                return;
            }

            // 如果任务已经延迟完成
            if (tempDelayTime <= 0) {
                // 计时
                currentTime += GetTimeDelta();

                // 检测计时是否结束
                if (currentTime >= duration) {
                    // Clamps so the update callback and the ratio getters never see more than
                    // duration; the overshoot is discarded.
                    currentTime = duration;
                }

                // update函数调用
                if (update != null) {
                    update(currentTime);
                }
            } else {
                // 延迟时间的减少
                tempDelayTime -= GetTimeDelta();
            }

            // 计时完成回调函数
            if (tempDelayTime <= 0 && currentTime >= duration) {
                // callback函数
                if (callback != null) {
                    callback(dataContex);
                }

                if (isLoop) {
                    // 如果是循环任务
                    tempDelayTime = delayTime;
                    currentTime = 0;
                } else {
                    // 非循环任务则完成任务
                    isCompleted = true;
                }
            }

            // 重置下时间
            lastUpdateTime = GetWorldTime();
        }

        /// <summary>
        /// 获得时间，true = realtime; false = gametime
        /// </summary>
        /// <returns></returns>
        public float GetWorldTime() {
            // Time.realtimeSinceStartup ignores Time.timeScale and keeps running when it is zero;
            // Time.time follows it.
            return ignoreTimescale ? Time.realtimeSinceStartup : Time.time;
        }

        /// <summary>
        /// 获得时间差，true = realtime; false = gametime
        /// </summary>
        /// <returns></returns>
        private float GetTimeDelta() {
            return GetWorldTime() - lastUpdateTime;
        }

        /// <summary>
        /// 当前计时
        /// </summary>
        /// <returns></returns>
        public float GetCurrentTime() {
            return currentTime;
        }

        /// <summary>
        /// 剩余计时
        /// </summary>
        /// <returns></returns>
        public float GetTimeRemaining() {
            return duration - currentTime;
        }

        /// <summary>
        /// 完成计时占比
        /// </summary>
        /// <returns></returns>
        public float GetRatioComplete() {
            // With duration 0 this returns NaN once currentTime is also 0, since float division
            // does not throw.
            return currentTime / duration;
        }

        /// <summary>
        /// 剩余计时占比
        /// </summary>
        /// <returns></returns>
        public float GetRatioRemaining() {
            return GetTimeRemaining() / duration;
        }

        /// <summary>
        /// 清除任务
        /// </summary>
        public void Clear() {
            duration = -1;
            callback = null;
            dataContex = null;

            delayTime = 0;
            tempDelayTime = 0;
            ignoreTimescale = false;
            id = -1;
            isLoop = false;
            update = null;
            isCompleted = false;
            currentTime = 0f;
        }
    }
}
