/*
 * Loads a pop-up prefab by name from Resources and instantiates it under the screen canvas as its
 * last child, so it draws above the other UI. It then hands the caller's callback to the prefab's
 * PopupBase component; Close destroys the whole pop-up object.
 */
using System;
using UnityEngine;

namespace Core.Utils
{
    public class PopupBase : BaseBehaviour
    {
        /// <summary>
        /// Set by ShowPopup only after the pop-up is instantiated.
        /// </summary>
        protected Action<int> m_callback;

        /// <summary>
        /// Opens the pop-up stored under the prefab name on top of the canvas.
        /// </summary>
        public static PopupBase ShowPopup(string prefabName, Action<int> callback)
        {
            GameObject prefab = Resources.Load(prefabName) as GameObject;
            GameObject popupObject = Instantiate(prefab, ScreenManager.Instance.GetCanvas().transform);
            popupObject.transform.SetAsLastSibling();
            PopupBase popup = popupObject.GetComponent<PopupBase>();
            popup.m_callback = callback;
            return popup;
        }

        public void Close()
        {
            Destroy(gameObject);
        }
    }
}
