// Stand-in for the Vuforia camera tracker. Image targets are TrackableBehaviour objects in the
// scene; the host sets their status (the camera sees a target or loses it). StateManager lists
// all targets and the active ones (DETECTED, TRACKED, EXTENDED_TRACKED). A camera that can't be
// opened is reported, as INIT_NO_CAMERA_ACCESS, to each initialisation-error callback registered,
// when the AR camera's VuforiaBehaviour first starts.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Vuforia
{
    public class TrackableBehaviour : MonoBehaviour
    {
        public enum Status
        {
            NOT_FOUND,
            DETECTED,
            TRACKED,
            EXTENDED_TRACKED
        }

        [SerializeField] private string m_TrackableName;

        public string TrackableName
        {
            get { return m_TrackableName; }
            set { m_TrackableName = value; }
        }

        public Status CurrentStatus { get; set; }
    }

    public class StateManager
    {
        public IEnumerable<TrackableBehaviour> GetTrackableBehaviours()
        {
            return Engine.SceneObjects().Where(go => go.activeInHierarchy)
                .Select(go => go.GetComponent<TrackableBehaviour>()).Where(t => t != null).ToList();
        }

        public IEnumerable<TrackableBehaviour> GetActiveTrackableBehaviours()
        {
            return GetTrackableBehaviours().Where(t => t.CurrentStatus != TrackableBehaviour.Status.NOT_FOUND).ToList();
        }
    }

    public class TrackerManager
    {
        public static readonly TrackerManager Instance = new TrackerManager();
        private readonly StateManager _stateManager = new StateManager();

        public StateManager GetStateManager() { return _stateManager; }
    }

    public static class VuforiaUnity
    {
        public enum InitError
        {
            INIT_SUCCESS,
            INIT_ERROR,
            INIT_NO_CAMERA_ACCESS
        }
    }

    public class VuforiaARController
    {
        public static readonly VuforiaARController Instance = new VuforiaARController();
        private readonly List<Action<VuforiaUnity.InitError>> _initErrorCallbacks = new List<Action<VuforiaUnity.InitError>>();

        /// <summary>Stand-in only: whether the phone's camera can be opened.</summary>
        public bool CameraAvailable = true;

        public void RegisterVuforiaInitErrorCallback(Action<VuforiaUnity.InitError> callback)
        {
            _initErrorCallbacks.Add(callback);
        }

        /// <summary>Stand-in only: forgets the callbacks and lets the camera open, for a new start.</summary>
        internal void Reset()
        {
            _initErrorCallbacks.Clear();
            CameraAvailable = true;
        }

        /// <summary>Opens the camera; when it can't be opened, each callback hears so.</summary>
        internal void Initialize()
        {
            if (!CameraAvailable)
            {
                _initErrorCallbacks.ToList().ForEach(callback => callback(VuforiaUnity.InitError.INIT_NO_CAMERA_ACCESS));
            }
        }
    }

    /// <summary>Sits on the AR camera; Vuforia starts the phone's camera when it first starts.</summary>
    public class VuforiaBehaviour : MonoBehaviour
    {
        private void Start()
        {
            VuforiaARController.Instance.Initialize();
        }
    }
}
