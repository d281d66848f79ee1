// A stand-in for the Mixed Reality Toolkit: the members these scripts call.
using UnityEngine;
using UnityEngine.Events;

namespace Microsoft.MixedReality.Toolkit.UI
{
    public class BoundingBox : Behaviour { }

    public class Interactable : Behaviour
    {
        public UnityEvent OnClick = new();

        /// <summary>
        /// Starts with one touch-receiver event, whereas MRTK's list starts empty.
        /// </summary>
        public InteractableEvent[] InteractableEvents = { new() };
    }

    public class InteractableEvent
    {
        public InteractableOnTouchReceiver Receiver = new();
    }

    public class InteractableOnTouchReceiver
    {
        public UnityEvent OnTouchStart = new();
    }
}

namespace Microsoft.MixedReality.Toolkit.Utilities
{
    public class MeshOutline : Behaviour { }
}
