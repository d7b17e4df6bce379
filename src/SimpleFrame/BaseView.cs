/*
 * Maps Unity's Awake and Start and ViewManager's Open and Close onto four abstract hooks that each
 * view fills in.
 */
using UnityEngine;

namespace SimpleFrame
{
    /// <summary>
    /// A screen that ViewManager opens, closes and destroys by its ViewName.
    /// </summary>
    public abstract class BaseView : MonoBehaviour
    {
        public abstract ViewName GetViewName();

        protected abstract void OnAwake();
        protected abstract void OnStart();
        protected abstract void OnOpen();
        protected abstract void OnClose();

        /// <summary>
        /// On a newly instantiated active view, OnAwake has already run, but OnStart comes later,
        /// after this OnOpen.
        /// </summary>
        public void Open()
        {
            OnOpen();
        }

        public void Close()
        {
            OnClose();
        }

        private void Awake()
        {
            OnAwake();
        }

        private void Start()
        {
            OnStart();
        }
    }
}
