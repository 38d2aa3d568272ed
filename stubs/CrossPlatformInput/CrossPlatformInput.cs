// Stand-in for Unity Standard Assets' CrossPlatformInput: virtual axes driven by on-screen buttons.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static float GetAxis(string name)
        {
            float value;
            axes.TryGetValue(name, out value);
            return value;
        }

        public static void SetAxis(string name, float value)
        {
            axes[name] = value;
        }
    }

    // Holds its axis at axisValue while pressed.
    public class AxisTouchButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public string axisName = "Horizontal";
        public float axisValue = 1;

        public void OnPointerDown(PointerEventData data)
        {
            // Sets axisValue at once; the Standard Assets button eases toward it.
            CrossPlatformInputManager.SetAxis(axisName, axisValue);
        }

        public void OnPointerUp(PointerEventData data)
        {
            CrossPlatformInputManager.SetAxis(axisName, 0);
        }

        void OnDisable()
        {
            CrossPlatformInputManager.SetAxis(axisName, 0);
        }
    }
}
