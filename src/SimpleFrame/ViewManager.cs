using System.Collections.Generic;
using UnityEngine;

namespace SimpleFrame
{
    /// <summary>
    /// Opens each view from its prefab in Resources/View the first time, and keeps it until destroyed.
    /// </summary>
    public class ViewManager : MonoBehaviour
    {
        private Dictionary<ViewName, GameObject> views = new Dictionary<ViewName, GameObject>();

        public void OpenView(ViewName name)
        {
            GameObject view = GetView(name);
            if (view == null)
            {
                view = Object.Instantiate(Resources.Load<GameObject>("View/" + name));
                views[name] = view;
            }
            else
            {
                view.SetActive(true);
            }
            BaseView baseView = view.GetComponent<BaseView>();
            if (baseView != null) baseView.Open();
        }

        public void CloseView(ViewName name)
        {
            GameObject view = GetView(name);
            if (view == null || !view.activeSelf) return;
            BaseView baseView = view.GetComponent<BaseView>();
            if (baseView != null) baseView.Close();
            view.SetActive(false);
        }

        /// <summary>
        /// OnClose runs while the view can still be found, then the view is destroyed and forgotten.
        /// </summary>
        public void DestroyView(ViewName name)
        {
            GameObject view = GetView(name);
            if (view == null) return;
            BaseView baseView = view.GetComponent<BaseView>();
            if (baseView != null) baseView.Close();
            views.Remove(name);
            Object.Destroy(view);
        }

        public GameObject GetView(ViewName name)
        {
            GameObject view;
            views.TryGetValue(name, out view);
            return view;
        }

        public bool IsOpen(ViewName name)
        {
            GameObject view = GetView(name);
            return view != null && view.activeSelf;
        }
    }
}
