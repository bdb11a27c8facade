using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Core.Utils {

    public class SlowDeviceCheck {
        #region Constants
        private const int CALCULATING = -3;
        private const int UNKNOW = -2;
        private const int NOTCALCULATED = -1;
        private const int SLOW = 0;
        private const int NORMAL = 1;

        private const string KEY_TYPE = "device_speed_check";
        private const string KEY_THRESHOLD = "device_speed_framerate";

        private const int THRESHOLD = 28; //Number can be adjusted to test lower limit.
        private const int FRAME_TEST = 100;
        #endregion

        #region Private Variables
        static float s_deltaTime = 0.0f;
        static float s_avgFPS = 0.0f;
        static int s_deviceType = UNKNOW;
        #endregion

        #region Private

        /**
         * Loads the stored device type if it is not known yet.
         */
        private static void CheckDeviceType () {
            // Prefs are read only once per run; CALCULATING and loaded results are kept.
            if (s_deviceType == UNKNOW) {
                s_deviceType = PlayerPrefs.GetInt(KEY_TYPE, NOTCALCULATED);
            }
        }

        #endregion

        #region Public

        /**
         * Checks if device is slow or not.
         */
        public static bool IsSlowDevice () {
            CheckDeviceType ();
            return s_deviceType != NORMAL;
        }

        /**
         * Checks if device speed check is needed.
         */
        public static bool IsCheckNeeded () {
            CheckDeviceType ();
            return (s_deviceType == NOTCALCULATED);
        }

        /**
         * Start device speed check.
         */
        public static void StartCheck (MonoBehaviour checkerObject) {
            // Set before the coroutine starts, so IsCheckNeeded returns false and IsSlowDevice
            // returns true while measuring.
            s_deviceType = CALCULATING;
            checkerObject.StartCoroutine (Update ());
        }

        static IEnumerator Update () {
            int counter = 0;
            // Smoothing starts from the first frame's time, not from zero, which would inflate the
            // early samples.
            s_deltaTime = Time.deltaTime;
            while (counter < FRAME_TEST) {
                counter++;
                // Smooths frame time by moving it 10% toward each new delta, e.g. 0.02 s then a
                // 0.04 s frame gives 0.022 s.
                s_deltaTime += (Time.deltaTime - s_deltaTime) * 0.1f;
                float fps = 1.0f / s_deltaTime;
                s_avgFPS = (s_avgFPS * (counter - 1) + fps) / counter;
                yield return null;
            }
            // An average below 28 fps marks the device slow.
            if (s_avgFPS < THRESHOLD) {
                s_deviceType = SLOW;
            } else {
                s_deviceType = NORMAL;
            }

            Debug.Log ("Check finished " + Time.frameCount);
            Debug.Log ("Device type " + s_deviceType);
            // Saved so later runs skip the test; if the coroutine stops early, nothing is stored.
            PlayerPrefs.SetInt (KEY_TYPE, s_deviceType);
            PlayerPrefs.SetInt (KEY_THRESHOLD, THRESHOLD);
        }
        #endregion
    }
}
