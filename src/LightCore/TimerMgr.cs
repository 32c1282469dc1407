/*
 * Keeps one shared static list of timer missions, advances each on every Update call and drops
 * those that report completion. Missions can also be removed or swapped by id, and ClearAll resets
 * every mission before emptying the list. All loops run from the end so RemoveAt can happen
 * mid-loop without skipping an entry; Update walks a copy, so a callback may delete or clear missions.
 */
using System.Collections.Generic;

namespace LightCore {
    /// <summary>
    /// 计时任务的管理器
    /// </summary>
    public class TimerMgr {
        private static List<TimerMission> buffer = new List<TimerMission>(8);

        private static int count;

        public static void AddMission(TimerMission mission) {
            buffer.Add(mission);
        }

        public static void Update() {
            TimerMission[] missions = buffer.ToArray();
            for (int i = missions.Length - 1; i >= 0; i--) {
                if (!buffer.Contains(missions[i])) {
                    continue;
                }
                missions[i].Update();
                if (missions[i].isCompleted) {
                    buffer.Remove(missions[i]);
                }
            }
        }

        /// <summary>
        /// Only the first match found scanning from the end is removed, so with duplicate ids the
        /// latest added goes.
        /// </summary>
        public static void DelteMission(int id) {
            count = buffer.Count;
            for (int i = count - 1; i >= 0; i--) {
                if (buffer[i].id == id) {
                    buffer.RemoveAt(i);
                    break;
                }
            }
        }

        public static void ReplaceMission(int id, TimerMission mission) {
            count = buffer.Count;
            for (int i = count - 1; i >= 0; i--) {
                if (buffer[i].id == id) {
                    buffer[i] = mission;
                    break;
                }
            }
        }

        public static void ClearAll() {
            count = buffer.Count;
            for (int i = count - 1; i >= 0; i--) {
                buffer[i].Clear();
                buffer[i] = null;
            }

            buffer.Clear();
        }
    }
}
