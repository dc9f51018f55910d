/*
 * Builds an object from two string ids, a width and height, and a top-or-bottom position, with
 * show, hide and destroy calls and an error event whose handlers are collected in one private
 * delegate.
 */
using System;

namespace UnityWindowsPlugin
{
    public class MicrosoftAd
    {
        public enum AdPosition
        {
            TOP,
            BOTTOM
        }

        /// <summary>
        /// Starts as a no-op lambda instead of null, so the delegate can be invoked with no
        /// subscribers, and removing every handler still leaves the no-op.
        /// </summary>
        private Action<string> _errorOccoured = (string message) => { };

        public event Action<string> ErrorOccoured
        {
            add
            {
                _errorOccoured += value;
            }

            remove
            {
                _errorOccoured -= value;
            }
        }

        public MicrosoftAd(string applicationId, string unitId, float width, float height, AdPosition position)
        {
        }

        public void Show()
        {
        }

        public void Hide()
        {
        }

        public void Destroy()
        {
        }
    }
}
