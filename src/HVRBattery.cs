/*
 * Shows the charge-level icon for the left or right controller. Each frame it reads the battery
 * value, buckets it into a level, and turns on only the child icon for that level when the level
 * changes.
 */
using HVRCORE;
using UnityEngine;

public class HVRBattery : MonoBehaviour
{
    public ControllerIndex controllerIndex;
    private IController m_Controller;

    /// <summary>
    /// Starts at -1, which a computed level never equals, so the icons refresh on the first
    /// reading.
    /// </summary>
    private int m_LastBatteryLevel = -1;

    private void Update()
    {
        if (m_Controller == null)
        {
            if(controllerIndex == ControllerIndex.LEFT_CONTROLLER)
                m_Controller = HVRController.m_LeftController;
            else
                m_Controller = HVRController.m_RightController;
        }

        if (m_Controller == null || !m_Controller.IsAvailable())
            return;

        // For example, readings of 100, 76, 51 and 26 give levels 3, 3, 2 and 1, and readings from
        // 0 to 25 give level 0.
        int tempLevel = Mathf.Max(m_Controller.GetBatteryLevel() - 1, 0);
        int level = tempLevel / 25;
        if (m_LastBatteryLevel != level)
        {
            m_LastBatteryLevel = level;
            BatteryLevel(level);
        }
    }

    private void BatteryLevel(int batteryLevel)
    {
        // Child i must be named "level" + i, and a level with no matching index hides every icon.
        for (int i = 0; i < gameObject.transform.childCount; ++i)
        {
            if (i == batteryLevel)
                transform.Find("level" + i).gameObject.SetActive(true);
            else
                transform.Find("level" + i).gameObject.SetActive(false);
        }
    }
}
